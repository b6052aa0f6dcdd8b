/*
 * Reads the binary layout that BinaryWriterExtension writes: a one-byte flag before optional
 * values, an Int32 count before buffers, certificates and arrays, and Int64 ticks for DateTime and
 * TimeSpan. Nothing in the stream marks where fields begin or end, so each read must come in the
 * same order as its matching write. ReadBuffer and ReadCertificate share ReadLengthPrefixedBytes,
 * which rejects negative lengths and lengths longer than the data that is present.
 */
namespace Brarebex;

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Net;

public static class BinaryReaderExtension
{
    private static readonly byte[] EmptyBuffer = Array.Empty<byte>();

    /// <summary>
    /// Accepts any version up to expectedVersion, so a reader expecting 3 still reads data written
    /// as 1 or 2. It returns the actual value so that callers can branch on it. A newer version
    /// throws.
    /// </summary>
    public static byte EnsureVersion(this BinaryReader reader, byte expectedVersion)
    {
        var actualVersion = reader.ReadVersion();
        if (actualVersion > expectedVersion) { throw new InvalidOperationException($"The version field is invalid. Expected: {expectedVersion}; Actual: {actualVersion}"); }

        return actualVersion;
    }

    public static T ReadOptional<T>(
        this BinaryReader reader,
        Func<BinaryReader, T> dataReader,
        Func<T> defaultValue = null)
    {
        if (reader == null) { throw new ArgumentNullException(nameof(reader)); }
        if (dataReader == null) { throw new ArgumentNullException(nameof(dataReader)); }

        // Only a flag byte of 1 means a value follows. Any other byte yields default, or the
        // result of defaultValue() when one is given.
        if (reader.ReadByte() == 1) { return dataReader(reader); }

        return defaultValue == null ? default : defaultValue();
    }

    public static byte ReadVersion(this BinaryReader reader)
    {
        if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

        return reader.ReadByte();
    }

    public static DateTime ReadDateTime(this BinaryReader reader)
    {
        if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

        // Only ticks are stored, so the DateTime comes back with Kind Unspecified.
        return new DateTime(reader.ReadInt64());
    }

	public static TimeSpan ReadTimeSpan(this BinaryReader reader)
	{
		if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

		return new TimeSpan(reader.ReadInt64());
	}

	public static EmailAddress ReadEmailAddress(this BinaryReader reader)
    {
        if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

        return EmailAddress.Parse(reader.ReadString());
    }

    public static byte[] ReadBuffer(this BinaryReader reader)
    {
        if (reader == null) { throw new ArgumentNullException(nameof(reader)); }
        
        var count = reader.ReadInt32();
        // Returns one shared empty array instead of allocating a new one for each zero-length
        // read.
        if (count == 0) { return EmptyBuffer; }

        return ReadLengthPrefixedBytes(reader, count);
    }

    private static byte[] ReadLengthPrefixedBytes(BinaryReader reader, int count)
    {
        if (count < 0) { throw new InvalidDataException($"The length field is invalid: {count}"); }

        var stream = reader.BaseStream;
        if (stream.CanSeek)
        {
            // The remaining length is checked first, so a corrupt count such as 2,000,000,000
            // throws at once and never reaches ReadBytes.
            if (count > stream.Length - stream.Position) { throw new EndOfStreamException(); }

            return reader.ReadBytes(count);
        }

        using var buffer = new MemoryStream();
        // Without seeking the size cannot be checked up front. Bytes are therefore gathered in
        // chunks of at most 81920, so memory grows only as data arrives, and an early end of
        // stream throws when a read returns nothing.
        while (buffer.Length < count)
        {
            var chunk = reader.ReadBytes((int)Math.Min(81920, count - buffer.Length));
            if (chunk.Length == 0) { throw new EndOfStreamException(); }

            buffer.Write(chunk, 0, chunk.Length);
        }

        return buffer.ToArray();
    }

	public static X509Certificate2 ReadCertificate(this BinaryReader reader, bool isOptional = true)
	{
		if (reader == null) { throw new ArgumentNullException(nameof(reader)); }

		var certificateLength = reader.ReadInt32();
		// A length of zero is how the writer encodes a null certificate.
		if (certificateLength == 0)
		{
			if (isOptional)
			{
				return null;
			}

			throw new InvalidOperationException("A certificate is required but was not found in the serialized bag.");
		}

		var certificateData = ReadLengthPrefixedBytes(reader, certificateLength);
		return new X509Certificate2(certificateData);
	}

	public static IReadOnlyCollection<T> ReadArray<T>(this BinaryReader reader, Func<BinaryReader, Func<T>> readerFunction)
    {
        if (reader == null) { throw new ArgumentNullException(nameof(reader)); }
        if (readerFunction == null) { throw new ArgumentNullException(nameof(readerFunction)); }

        var count = reader.ReadInt32();
        // The factory is called once, after the count is read, and the function it returns is
        // invoked once for each element.
        var func = readerFunction(reader);

        var list = new List<T>();
        for (var i = 0; i < count; i++) { list.Add(func()); }

        return list;
    }

    public static IReadOnlyCollection<T> ReadArray<T>(this BinaryReader reader, Func<BinaryReader, T> readerFunction)
    {
        if (reader == null) { throw new ArgumentNullException(nameof(reader)); }
        if (readerFunction == null) { throw new ArgumentNullException(nameof(readerFunction)); }

        var count = reader.ReadInt32();

        var list = new List<T>();
        for (var i = 0; i < count; i++) { list.Add(readerFunction(reader)); }

        return list;
    }
}
