/*
 * Turns a byte array into Base64 text of its machine-scoped DPAPI protection and back, for
 * configuration properties. Protect and Unprotect are also used by the string converter. Both fall
 * back to Dpapi.DataProtection when ProtectedData throws PlatformNotSupportedException.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Security.Cryptography;

namespace Brarebex.Configuration
{
    /// <summary>
    /// Reads and writes a byte array (e.g. a key) protected by DPAPI for this machine: written as
    /// Base64 of the protected bytes, read back unprotected. Where the system has no DPAPI, the
    /// stand-in in stubs/Dpapi protects the data.
    /// </summary>
    public class DpapiProtectedByteArrayConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Empty text reads as null, matching ConvertTo, which writes null as empty, so an
            // unset value round-trips. Bad Base64 throws FormatException from FromBase64String.
            if (value is string text)
                return text.Length == 0 ? null : Unprotect(Convert.FromBase64String(text));

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // value must be null or a byte[]; anything else throws InvalidCastException.
            if (destinationType == typeof(string))
                return value == null ? string.Empty : Convert.ToBase64String(Protect((byte[])value));

            return base.ConvertTo(context, culture, value, destinationType);
        }

        internal static byte[] Protect(byte[] data)
        {
            try
            {
                // LocalMachine scope ties the bytes to this machine rather than to a user. Any
                // account here can unprotect them, but another machine can't.
                return ProtectedData.Protect(data, null, DataProtectionScope.LocalMachine);
            }
            catch (PlatformNotSupportedException)
            {
                // Only a PlatformNotSupportedException leads here; any other failure from
                // ProtectedData propagates. Unprotect below follows the same rule.
                return Dpapi.DataProtection.Protect(data, null, true);
            }
        }

        internal static byte[] Unprotect(byte[] data)
        {
            try
            {
                return ProtectedData.Unprotect(data, null, DataProtectionScope.LocalMachine);
            }
            catch (PlatformNotSupportedException)
            {
                return Dpapi.DataProtection.Unprotect(data, null, true);
            }
        }
    }
}
