using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace Brarebex.EvdaDor.Cyren.Sandbox;
/// <summary>
/// Defines additional methods for working with byte arrays.
/// </summary>
[Localizable(false)]
public static class ByteArrayExtension
{
    /// <summary>
    /// Convert the hash byte array to a hexadecimal string of the hash.
    /// </summary>
    /// <param name="buffer">A byte array.</param>
    /// <returns>A hexadecimal string of the hash that uses uppercase letters.</returns>
    public static string ToHexString(this byte[] buffer)
    {
        // An empty array is allowed and yields the empty string.
        if (buffer == null)
        {
            throw new ArgumentNullException(nameof(buffer));
        }

        var stringBuilder = new StringBuilder();

        foreach (var b in buffer)
        {
            // Two uppercase digits per byte, so a 32-byte SHA256 gives 64 characters; e.g. byte
            // 0x0A becomes "0A".
            stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", b);
        }

        return stringBuilder.ToString();
    }
}
