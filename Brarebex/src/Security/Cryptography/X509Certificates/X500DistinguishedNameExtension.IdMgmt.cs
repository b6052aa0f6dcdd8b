/*
 * Holds the pattern that splits a distinguished name string into qualifier and value pairs for
 * these extension methods.
 */
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.X509Certificates
{
   using System.Text.RegularExpressions;
   using InfiniTec.Collection.Generic;
   
   /// <summary>
   /// Provides <see cref="X500DistinguishedName" /> specific extension methods.
   /// </summary>
   public static partial class X500DistinguishedNameExtension
   {
      /// <summary>
      /// A value ends at an unescaped closing quote, which is excluded, or at an unescaped comma or
      /// the end.
      /// </summary>
      private static readonly Regex  _ComponentExtractorRegex = new Regex("(?<qualifier>\\w+)\\s*?=\\s*?((\"(?<value>.*?)(?<!\\\\)\")|(?<value>.*?)((?<!\\\\),|$))",RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
   }
}
