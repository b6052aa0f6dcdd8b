// Replacement for the outside InfiniTec helper library: hex text to bytes.
using System;
using System.Globalization;

namespace InfiniTec.Extensions
{
    public static class HexExtension
    {
        /// <summary>
        /// Two hex digits per byte, e.g. "0AFF" gives { 0x0A, 0xFF }.
        /// </summary>
        public static byte[] HexToBytes(this string hexString)
        {
            if (hexString == null) throw new ArgumentNullException(nameof(hexString));
            if (hexString.Length % 2 != 0) throw new ArgumentException("The hex string must hold two digits per byte.", nameof(hexString));

            var result = new byte[hexString.Length / 2];
            for (var index = 0; index < result.Length; index++)
            {
                result[index] = byte.Parse(hexString.Substring(index * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return result;
        }
    }
}
