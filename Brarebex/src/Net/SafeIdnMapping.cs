namespace Brarebex.Net
{
   using System;
   using System.Globalization;

   /// <summary>
   /// IDN conversion that does not throw.
   /// </summary>
   public static class SafeIdnMapping
   {
      /// <summary>
      /// Converts the punycode (xn--) labels of a domain name to Unicode; a name that is no valid
      /// IDN is returned unchanged.
      /// </summary>
      public static string ToUnicode(string domain)
      {
         try
         {
            return new IdnMapping().GetUnicode(domain);
         }
         catch (ArgumentException)
         {
            return domain;
         }
      }
   }
}
