/*
 * Lets the component model turn text into an EmailAddressWithDisplayName and back, leaving parsing
 * and formatting to the type's own Parse and ToString and other types to the base converter.
 */
namespace Brarebex.Net
{
   using System;
   using System.ComponentModel;
   using System.Globalization;

   /// <summary>
   /// Reads and writes an <see cref="EmailAddressWithDisplayName"/> as "Name &lt;a@b&gt;" text.
   /// </summary>
   public class EmailAddressWithDisplayNameTypeConverter : TypeConverter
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
         // Blank text gives Empty, and text that MailAddress rejects becomes a display name with a
         // null MailAddress instead of an error.
         return value is string text ? EmailAddressWithDisplayName.Parse(text) : base.ConvertFrom(context, culture, value);
      }

      public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
      {
         if (destinationType == typeof(string))
            return value?.ToString() ?? string.Empty;

         return base.ConvertTo(context, culture, value, destinationType);
      }
   }
}
