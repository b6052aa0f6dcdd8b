using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using InfiniTec.Collection.Generic;

namespace Brarebex.Security.Cryptography.X509Certificates
{
   /// <summary>
   /// Provides <see cref="X500DistinguishedName" /> specific extension methods.
   /// </summary>
   public static partial class X500DistinguishedNameExtension
   {
      /// <summary>
      /// Gets the name component of the <paramref name="distinguishedName"/> with the <see cref="X500DistinguishedNameComponent.Qualifier"/> of "O" (Organization)
      /// </summary>
      public static string GetOrganization(this X500DistinguishedName distinguishedName)
      {
         // The qualifier comparison is ordinal and case-sensitive, unlike the CN lookup. Returns
         // empty text when there is no match.
         return distinguishedName.GetNameComponents()?.FirstOrDefault(c => c.Qualifier == "O")?.Value ?? string.Empty;
      }

      private static IEnumerable<X500DistinguishedNameComponent> GetNameComponents(this X500DistinguishedName distinguishedName)
      {
         // A null distinguishedName throws here, so the "?." in the callers never sees null.
         return _ComponentExtractorRegex.Matches(distinguishedName.Name).Cast<Match>().Where(match => match.Success).Select(match => new X500DistinguishedNameComponent(match.Groups["qualifier"].Value, match.Groups["value"].Value));
      }
      
      /// <summary>
      /// Gets the serial number of the <paramref name="distinguishedName"/>.
      /// </summary>
      public static string GetSerialNumber(this X500DistinguishedName distinguishedName)
      {
         // Exact "SERIALNUMBER" only. The OID form sometimes used in Name does not match.
         return distinguishedName.GetNameComponents()?.FirstOrDefault(c => c.Qualifier == "SERIALNUMBER")?.Value ?? string.Empty;
      }

      /// <summary>
      /// Gets the common name of the <paramref name="distinguishedName"/>. If no common name is present
      /// the first name component is returned.
      /// </summary>
      public static string GetDisplayName(this X500DistinguishedName distinguishedName)
      {
         // Execute materializes the sequence so that it is enumerated once, not on both Any and
         // First.
         var components = distinguishedName.GetNameComponents().Execute();

         if (components is null || !components.Any())
            return string.Empty;

         var displayName = components.Where(component => component.Qualifier.Equals("CN", System.StringComparison.OrdinalIgnoreCase))
                                     .Select(component => component.Value)
                                     .FirstOrDefault();

         // An empty CN value also falls back to the first component. For "O=Acme, C=DE" this
         // returns "Acme".
         return displayName.IsNotNullOrEmpty() ? displayName : components.First().Value;
      }
   }
}
