namespace Brarebex.Net
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Globalization;
   using System.Linq;
   using System.Net.Mail;

   /// <summary>
   /// An e-mail address (local part and domain) without a display name. The domain is kept in lower
   /// case; two addresses are equal when they match regardless of case.
   /// </summary>
   [Serializable]
   [TypeConverter(typeof(EmailAddressTypeConverter))]
   public sealed class EmailAddress : IEquatable<EmailAddress>
   {
      /// <summary>
      /// The empty address (the null reverse path "&lt;&gt;"), compared with ==.
      /// </summary>
      public static readonly EmailAddress Empty = new EmailAddress(string.Empty, string.Empty);

      private EmailAddress(string address, string domain)
      {
         Address = address;
         Domain = domain;
      }

      /// <summary>
      /// Gets the address as local-part@domain.
      /// </summary>
      public string Address { get; }

      /// <summary>
      /// Gets the domain part, in lower case.
      /// </summary>
      public string Domain { get; }

      /// <summary>
      /// Throws FormatException for text that is no e-mail address.
      /// </summary>
      public static EmailAddress Parse(string address)
      {
         if (!TryParse(address, out var result, false))
            throw new FormatException(string.Format(CultureInfo.InvariantCulture, "'{0}' is no valid e-mail address.", address));

         return result;
      }

      /// <summary>
      /// Parses a bare address (no display name, no angle brackets).
      /// </summary>
      /// <param name="address">The text to parse.</param>
      /// <param name="result">The address, or null when the text is no address.</param>
      /// <param name="allowEmpty">When true, null or blank text gives <see cref="Empty"/>.</param>
      public static bool TryParse(string address, out EmailAddress result, bool allowEmpty)
      {
         result = null;
         if (string.IsNullOrWhiteSpace(address))
         {
            if (allowEmpty)
               result = Empty;
            return allowEmpty;
         }

         var text = address.Trim();
         MailAddress mailAddress;
         try
         {
            mailAddress = new MailAddress(text);
         }
         catch (FormatException)
         {
            return false;
         }

         // MailAddress also takes "Name <a@b>"; only the bare address is an EmailAddress.
         if (mailAddress.DisplayName.Length > 0 || !string.Equals(mailAddress.Address, text, StringComparison.Ordinal))
            return false;

         var domain = mailAddress.Host.ToLowerInvariant();
         result = new EmailAddress(text.Substring(0, text.LastIndexOf('@') + 1) + domain, domain);
         return true;
      }

      public bool Equals(EmailAddress other)
      {
         return !(other is null) && string.Equals(Address, other.Address, StringComparison.OrdinalIgnoreCase);
      }

      public override bool Equals(object obj)
      {
         return Equals(obj as EmailAddress);
      }

      public override int GetHashCode()
      {
         return StringComparer.OrdinalIgnoreCase.GetHashCode(Address);
      }

      public override string ToString()
      {
         return Address;
      }

      public static bool operator ==(EmailAddress left, EmailAddress right)
      {
         return left is null ? right is null : left.Equals(right);
      }

      public static bool operator !=(EmailAddress left, EmailAddress right)
      {
         return !(left == right);
      }
   }

   /// <summary>
   /// An e-mail address with an optional display name, as in a From header or a PGP user id.
   /// </summary>
   [Serializable]
   [TypeConverter(typeof(EmailAddressWithDisplayNameTypeConverter))]
   public sealed class EmailAddressWithDisplayName
   {
      /// <summary>
      /// The value of blank text: no address and no display name.
      /// </summary>
      public static readonly EmailAddressWithDisplayName Empty = new EmailAddressWithDisplayName(null, string.Empty);

      public EmailAddressWithDisplayName(EmailAddress mailAddress, string displayName)
      {
         MailAddress = mailAddress;
         DisplayName = displayName ?? string.Empty;
      }

      /// <summary>
      /// Gets the address, or null when the text held no parsable address.
      /// </summary>
      public EmailAddress MailAddress { get; }

      public string DisplayName { get; }

      /// <summary>
      /// Parses "Name &lt;a@b&gt;" or "a@b". Blank text gives <see cref="Empty"/>; text that holds no
      /// parsable address is kept as the display name with a null <see cref="MailAddress"/>.
      /// </summary>
      public static EmailAddressWithDisplayName Parse(string text)
      {
         if (string.IsNullOrWhiteSpace(text))
            return Empty;

         try
         {
            return FromMailAddress(new MailAddress(text.Trim()));
         }
         catch (FormatException)
         {
            return new EmailAddressWithDisplayName(null, text.Trim());
         }
      }

      /// <summary>
      /// Gives each address of a header address list such as <c>"A" &lt;a@x.de&gt;, b@y.de</c>.
      /// Throws FormatException when the list does not parse.
      /// </summary>
      public static IEnumerable<EmailAddressWithDisplayName> Extract(string headerValue)
      {
         var addresses = new MailAddressCollection();
         if (!string.IsNullOrWhiteSpace(headerValue))
            addresses.Add(headerValue);

         return addresses.Select(FromMailAddress).ToList();
      }

      private static EmailAddressWithDisplayName FromMailAddress(MailAddress address)
      {
         EmailAddress.TryParse(address.Address, out var mailAddress, false);
         return new EmailAddressWithDisplayName(mailAddress, address.DisplayName);
      }

      public override string ToString()
      {
         if (MailAddress == null)
            return DisplayName;

         return DisplayName.Length == 0 ? MailAddress.Address : new MailAddress(MailAddress.Address, DisplayName).ToString();
      }
   }
}
