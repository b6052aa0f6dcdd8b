/*
 * Helpers for raw bytes: hex formatting, copying data into a new stream, joining arrays, and
 * searching one array for another.
 */
namespace Brarebex;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

[Localizable(false)]
public static class ByteArrayExtension
{
    public static string ToHexString(this IEnumerable<byte> buffer, int? maxLength = null)
    {
        if (buffer == null) { throw new ArgumentNullException(nameof(buffer)); }

        var result = new StringBuilder();
        if (maxLength != null) { buffer = buffer.Take(maxLength.Value); }

        // Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF". maxLength
        // counts bytes, not characters.
        foreach (var value in buffer) { result.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", value); }

        return result.ToString();
    }

    public static T ToStream<T>(this byte[] data)
        where T : Stream, new()
    {
        if (data == null) { throw new ArgumentNullException(nameof(data)); }

        var stream = new T();

        stream.Write(data, 0, data.Length);
        // Rewinding lets the caller read the data from the start right away.
        stream.Seek(0, SeekOrigin.Begin);

        return stream;
    }

    public static byte[] Append(this byte[] data, params byte[][] blocks)
    {
        // The result is sized once from all the lengths and then filled in order, so {1,2} with
        // {3} and {4,5} gives {1,2,3,4,5}.
        var result = new byte[data.Length + blocks.Sum(x => x.Length)];
        var position = 0;

        data.CopyTo(result, position);
        position += data.Length;

        foreach (var block in blocks)
        {
            block.CopyTo(result, position);
            position += block.Length;
        }

        return result;
    }

    public static long IndexOf(this byte[] haystack, byte[] needle)
    {
        if (haystack == null) { throw new ArgumentNullException(nameof(haystack)); }
        if (needle == null) { throw new ArgumentNullException(nameof(needle)); }
        if (needle.Length == 0) { return 0; }
        if (needle.Length > haystack.Length) { return -1; }

        long i = needle.Length - 1;
        while (i < haystack.Length)
        {
            long j = needle.Length - 1;
            // Compares the needle from its last byte backwards against the window that ends at i.
            // After a mismatch, i moves one past the previous window end. For needle {5,6} in
            // {1,5,6}, the check at i=1 fails, i becomes 2, then 6 and 5 both match and the method
            // returns 1.
            for (; needle[j] == haystack[i]; i--, j--)
            {
                if (j == 0) { return i; }
            }

            i += needle.Length - j;
        }

        return -1;
    }
}
