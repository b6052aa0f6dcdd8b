using System;
using System.Globalization;

namespace Brarebex.EvdaDor.Punycode
{
    /// <summary>
    /// IDN conversion of host names (RFC 3492 punycode).
    /// </summary>
    public static class PunycodeExtension
    {
        /// <summary>
        /// Converts the Unicode labels of a host name to their punycode (xn--) form; a name that is
        /// no valid IDN, such as an IP address literal, is returned unchanged.
        /// </summary>
        public static string ToAscii(this string host)
        {
            try
            {
                return new IdnMapping().GetAscii(host);
            }
            catch (ArgumentException)
            {
                return host;
            }
        }
    }
}
