/*
 * Converts byte arrays to and from Base64 text for TypeConverter-based binding, accepting and
 * producing only strings. An empty array is written as an empty string, and an empty string reads
 * back as null rather than as an empty array.
 */
namespace Brarebex;

using System;
using System.ComponentModel;
using System.Globalization;

public class Base64TypeConverter : TypeConverter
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
        var text = value as string;
        // Text that is not valid Base64 makes Convert.FromBase64String throw FormatException.
        return text.IsNullOrEmpty() ? null : Convert.FromBase64String(text);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        return value == null ? string.Empty : Convert.ToBase64String((byte[])value);
    }
}
