/*
 * Converts configuration text to and from Override, as used by the GlobalSign Atlas name
 * overrides; both directions rely on the implicit string operators of Override.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Converts <see cref="Override"/> from/to string.
    /// </summary>
    public class OverrideTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A non-string value becomes a null string, which the implicit operator still wraps,
            // so this returns an Override whose Value is null rather than null itself.
            return (Override)(value as string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var o = value as Override;
            if (o != null)
            {
                return (string)o;
            }

            // A null value or one that is not an Override converts to null.
            return null;
        }
    }
}
