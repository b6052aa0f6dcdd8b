/*
 * Writes values in the compact layout that BinaryReaderExtension reads back. Optional values get a
 * presence byte of 1 or 0, and buffers, certificates and arrays get an Int32 length or count.
 * DateTime and TimeSpan are written as Int64 ticks. The order of the caller's writes defines the
 * format, so the matching reads must follow the same order.
 */
namespace Brarebex;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Net;

public static class BinaryWriterExtension
{
    public static void WriteVersion(this BinaryWriter writer, byte version)
    {
        if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

        writer.Write(version);
    }

	public static void Write(this BinaryWriter writer, TimeSpan value)
	{
		if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

		writer.Write(value.Ticks);
	}

	public static void Write(this BinaryWriter writer, X509Certificate2 certificate)
	{
		if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

		// A null certificate is written as length 0. ReadCertificate turns that back into null, or
		// throws when the certificate is required.
		if (certificate == null)
		{
			writer.Write(0);
			return;
		}

		// Exports only the certificate in DER form, with no private key, and prefixes it with its
		// byte length.
		var data = certificate.Export(X509ContentType.Cert);
		writer.Write(data.Length);
		writer.Write(data);
	}

	public static void Write(this BinaryWriter writer, EmailAddress emailAddress)
    {
        if (writer == null) { throw new ArgumentNullException(nameof(writer)); }
        if (emailAddress == null) { throw new ArgumentNullException(nameof(emailAddress)); }

        // Only the Address text is stored; ReadEmailAddress rebuilds the object with
        // EmailAddress.Parse.
        writer.Write(emailAddress.Address);
    }

    public static void Write(this BinaryWriter writer, bool condition, Action<BinaryWriter> action)
    {
        if (writer == null) { throw new ArgumentNullException(nameof(writer)); }
        if (action == null) { throw new ArgumentNullException(nameof(action)); }

        // The flag byte tells ReadOptional whether to call its data reader.
        if (condition)
        {
            writer.Write((byte)1);
            action(writer);
        }
        else
        {
            writer.Write((byte)0);
        }
    }

    public static void WriteArray<T>(
        this BinaryWriter writer,
        IEnumerable<T> values,
        Func<BinaryWriter, Action<T>> writeFunction)
    {
        if (writer == null) { throw new ArgumentNullException(nameof(writer)); }
        if (values == null) { throw new ArgumentNullException(nameof(values)); }
        if (writeFunction == null) { throw new ArgumentNullException(nameof(writeFunction)); }

        // The sequence is turned into an array first. This gives the count that must come before
        // the elements, and it enumerates the values only once.
        var vs = values.ToArray();
        // The factory runs once, before the count is written, so anything it writes itself lands
        // ahead of the count.
        var func = writeFunction(writer);

        writer.Write(vs.Length);
        foreach (var v in vs) { func(v); }
    }

	public static void WriteBuffer(this BinaryWriter writer, byte[] buffer)
	{
		if (writer == null) { throw new ArgumentNullException(nameof(writer)); }
		if (buffer == null) { throw new ArgumentNullException(nameof(buffer)); }

		writer.Write(buffer.Length);
		// For an empty buffer only the length 0 is written, and ReadBuffer answers that with its
		// shared empty array.
		if (buffer.Length == 0) { return; }

		writer.Write(buffer);
	}

	public static void WriteBuffer(this BinaryWriter writer, ReadOnlySpan<byte> buffer)
	{
		if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

		writer.Write(buffer.Length);
		if (buffer.Length == 0) { return; }

		// The span is copied into a pooled array because this Write overload takes an array. The
		// rented array can be longer than the span, so only buffer.Length bytes are written.
		var rented = System.Buffers.ArrayPool<byte>.Shared.Rent(buffer.Length);
		try
		{
			buffer.CopyTo(rented);
			writer.Write(rented, 0, buffer.Length);
		}
		finally
		{
			// The array goes back to the pool without being cleared.
			System.Buffers.ArrayPool<byte>.Shared.Return(rented, false);
		}
	}

	public static void WriteArray<T>(
        this BinaryWriter writer,
        IEnumerable<T> values,
        Action<BinaryWriter, T> writeFunction)
    {
        if (writer == null) { throw new ArgumentNullException(nameof(writer)); }
        if (values == null) { throw new ArgumentNullException(nameof(values)); }
        if (writeFunction == null) { throw new ArgumentNullException(nameof(writeFunction)); }

        var vs = values.ToArray();

        writer.Write(vs.Length);
        foreach (var v in vs) { writeFunction(writer, v); }
    }

    public static void WriteOptional<T>(
        this BinaryWriter writer,
        bool condition,
        T value,
        Action<BinaryWriter, T> writerAction)
    {
        if (writer == null) { throw new ArgumentNullException(nameof(writer)); }
        if (writerAction == null) { throw new ArgumentNullException(nameof(writerAction)); }

        if (condition)
        {
            writer.Write((byte)1);
            writerAction(writer, value);
        }
        else
        {
            writer.Write((byte)0);
        }
    }

    public static void WriteOptional<T>(
        this BinaryWriter writer,
        T? value,
        Action<BinaryWriter, T> writerAction)
        where T : struct
    {
        if (writer == null) { throw new ArgumentNullException(nameof(writer)); }
        if (writerAction == null) { throw new ArgumentNullException(nameof(writerAction)); }

        // A nullable with no value writes only the flag 0, so the reader gets its default.
        if (value.HasValue)
        {
            writer.Write((byte)1);
            writerAction(writer, value.Value);
        }
        else
        {
            writer.Write((byte)0);
        }
    }

    public static void Write(this BinaryWriter writer, DateTime value)
    {
        if (writer == null) { throw new ArgumentNullException(nameof(writer)); }

        writer.Write(value.Ticks);
    }
}
