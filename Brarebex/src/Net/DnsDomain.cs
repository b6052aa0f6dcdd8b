namespace Brarebex.Net
{
   /// <summary>
   /// Provides functionality to convert domain names.
   /// </summary>
   public static class DnsDomain
   {
      /// <summary>
      /// This method takes an ASCII input domain name and converts it to the unicode representation.
      /// </summary>
      /// <param name="domain">ASCII domain name.</param>
      public static string ToUnicode(string domain)
      {
         // Null and empty input are returned unchanged.
         if (domain.IsNullOrEmpty()) return domain;
         // Non-ASCII input is treated as already Unicode and returned as is.
         if (!domain.IsPrintableAscii()) return domain;

         return SafeIdnMapping.ToUnicode(domain);
      }
   }
}
