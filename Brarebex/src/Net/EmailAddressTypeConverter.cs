/*
 * Lets the component model turn text into an EmailAddress and back. ConvertFrom parses strings
 * through EmailAddress.Parse, ConvertTo writes the address through ToString, and other types go to
 * the base converter.
 */
namespace Brarebex.Net
{
   using System;
   using System.ComponentModel;
   using System.Globalization;

   /// <summary>
   /// Reads and writes an <see cref="EmailAddress"/> as its text (configuration attributes, JSON);
   /// empty text is <see cref="EmailAddress.Empty"/>.
   /// </summary>
   public class EmailAddressTypeConverter : TypeConverter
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
         // Only exactly empty text maps to Empty; blank text such as " " reaches Parse, which
         // throws FormatException, as it does for any text that is no bare address.
         if (value is string text)
            return text.Length == 0 ? EmailAddress.Empty : EmailAddress.Parse(text);

         return base.ConvertFrom(context, culture, value);
      }

      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
      {
         // Null writes as empty text, and Empty's Address is empty too, so both read back as
         // Empty.
         if (destinationType == typeof(string))
            return value?.ToString() ?? string.Empty;

         return base.ConvertTo(context, culture, value, destinationType);
      }
   }
}
