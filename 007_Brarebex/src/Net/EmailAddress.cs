namespace Brarebex.Net
{
   using System;
   using System.Net.Mail;

   // The least of issue 5's e-mail address types that 007's core needs to compile (Parse and
   // Address for the binary helpers, the type for MailProperties); issue 5 writes them whole.

   [Serializable]
   public sealed class EmailAddress
   {
      private EmailAddress(string address)
      {
         Address = address;
      }

      public string Address { get; }

      /// <summary>
      /// Throws FormatException for text that is no e-mail address.
      /// </summary>
      public static EmailAddress Parse(string address)
      {
         return new EmailAddress(new MailAddress(address).Address);
      }
   }

   public sealed class EmailAddressWithDisplayName
   {
   }
}
