/*
 * Reads the uncompressed length stored in a gzip file's trailer without decompressing anything.
 * The base stream's position is restored afterwards.
 */
namespace Brarebex;

using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

public static class GZipStreamExtension
{
    public static async Task<int> GetUncompressedFileSizeAsync(this GZipStream input)
    {
        if (input == null) { throw new ArgumentNullException(nameof(input)); }

		var stream = input.BaseStream;
        if (stream.CanSeek == false)
        {
            return -1;
        }

		var originalPosition = stream.Position;
		var headerBuffer = new byte[3];

		stream.Seek(0, SeekOrigin.Begin);
		await stream.ReadAsync(headerBuffer, 0, headerBuffer.Length);

		// The bytes 1F 8B mark a gzip member and 08 names the deflate method. Anything else
		// returns -1.
		if (headerBuffer[0] != 0x1f || headerBuffer[1] != 0x8b || headerBuffer[2] != 0x08)
		{
            stream.Seek(originalPosition, SeekOrigin.Begin);
			return -1;
		}

		var sizeBuffer = new byte[4];
		// The last four bytes hold the input size modulo 2^32, read here as an Int32 through
		// BitConverter.
		stream.Seek(-4, SeekOrigin.End);
		await stream.ReadAsync(sizeBuffer, 0, 4);

        var uncompressedSize = BitConverter.ToInt32(sizeBuffer, 0);
		stream.Seek(originalPosition, SeekOrigin.Begin);

		return uncompressedSize;
	}
}
