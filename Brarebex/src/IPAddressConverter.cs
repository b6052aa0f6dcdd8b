/*
 * Converts IPAddress values to and from their text form for TypeConverter-based binding. Only
 * strings are accepted as the source and the destination.
 */
namespace Brarebex;

using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;

public class IPAddressConverter : TypeConverter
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
        // Null or empty text yields IPAddress.None rather than null. Other text must parse, or
        // IPAddress.Parse throws FormatException.
        if (string.IsNullOrEmpty(text)) { return IPAddress.None; }

        return IPAddress.Parse(text);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        // A null value gives an empty string.
        return value == null ? string.Empty : value.ToString();
    }
}
