/*
 * Converts between byte sequences and uppercase hexadecimal strings, with two characters per byte.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs9
{
    internal static class ByteExtension
    {
        /// <summary>
        /// Each byte becomes two uppercase digits, formatted with the invariant culture, so {0x0A,
        /// 0xFF} gives "0AFF". maxLength counts bytes, not characters, so 3 yields at most six
        /// characters. Empty input gives an empty string.
        /// </summary>
        public static string ToHexString(this IEnumerable<byte> buffer, int? maxLength = null)
        {
            if (buffer == null) throw new System.ArgumentNullException(nameof(buffer));
            var sb = new StringBuilder();

            if (maxLength != null)
            {
                buffer = buffer.Take(maxLength.Value);
            }

            foreach (var b in buffer)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", b);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads the string in pairs, so "0aFF" gives {0x0A, 0xFF}, and either letter case is
        /// accepted. An empty string throws ArgumentNullException, and any pair that byte.Parse
        /// cannot read makes it throw.
        /// </summary>
        public static byte[] HexToBytes(this string hexString)
        {
            if (string.IsNullOrEmpty(hexString)) throw new System.ArgumentNullException(nameof(hexString));

            if (hexString.Length % 2 != 0)
            {
                throw new System.ArgumentException("HexString length must be a multiple of 2", nameof(hexString));
            }

            var result = new byte[hexString.Length / 2];
            for (var index = 0; index < result.Length; index++)
            {
                result[index] = byte.Parse(hexString.Substring(index * 2, 2), NumberStyles.HexNumber);
            }
            return result;
        }
    }
}
