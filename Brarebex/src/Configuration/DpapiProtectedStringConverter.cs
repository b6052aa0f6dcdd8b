/*
 * Wraps the byte-array converter's Protect and Unprotect with UTF-8 encoding, so a text setting is
 * stored as Base64 of its protected bytes, with the same fallback.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace Brarebex.Configuration
{
    /// <summary>
    /// Reads and writes a string (e.g. a password) protected by DPAPI for this machine: written as
    /// Base64 of the protected UTF-8 bytes, read back as the plain text.
    /// </summary>
    public class DpapiProtectedStringConverter : TypeConverter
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
            // Unlike the byte-array converter, empty text reads back as an empty string, not null,
            // so a value written from null reads back as "".
            if (value is string text)
                return text.Length == 0 ? text : Encoding.UTF8.GetString(DpapiProtectedByteArrayConverter.Unprotect(Convert.FromBase64String(text)));

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // value must be a string or null. Null and empty both write as empty text, so the
                // two can't be told apart after saving.
                var text = (string)value;
                return string.IsNullOrEmpty(text) ? string.Empty : Convert.ToBase64String(DpapiProtectedByteArrayConverter.Protect(Encoding.UTF8.GetBytes(text)));
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
