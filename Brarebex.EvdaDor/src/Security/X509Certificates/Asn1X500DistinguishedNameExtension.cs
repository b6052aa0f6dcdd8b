using System;
using System.Collections.Generic;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
    public static class Asn1X500DistinguishedNameExtension
    {
        /// <summary>
        /// Returns the email addresses associated with this X500 distinguished name.
        /// </summary>
        /// <param name="distinguishedName">The X500 distinguished name.</param>
        public static IEnumerable<string> GetAssociatedEmailAddresses(this Asn1X500DistinguishedName distinguishedName)
        {
            // The check runs at call time, since this method returns a lazy query rather than
            // being an iterator.
            if (distinguishedName == null)
            {
                throw new ArgumentNullException(nameof(distinguishedName));
            }

            // Only component items count. The filter runs on each enumeration, in Items order, and
            // yields nothing when no e-mail component exists.
            return distinguishedName.Items.OfType<Asn1X500DistinguishedNameComponent>()
                                  .Where(name => Equals(name.Qualifier, WellknownX500NameComponentQualifiers.EmailAddress))
                                  .Select(name => name.Value);
        }

        /// <summary>
        /// Gets a friendly name that can be used to represent the remote name.
        /// </summary>
        public static string GetFriendlyIssuedToName(this Asn1X500DistinguishedName distinguishedName)
        {
            if (distinguishedName == null)
            {
                throw new ArgumentNullException(nameof(distinguishedName));
            }

            var components = distinguishedName.Items
                                              .OfType<Asn1X500DistinguishedNameComponent>()
                                              .Execute();

            // The last common name wins. Without one, the last component of any kind is used. With
            // no components, the result is null.
            var commonNameRemoteName = components.LastOrDefault(component => Equals(component.Qualifier, WellknownX500NameComponentQualifiers.CommonName))
                                       ?? components.LastOrDefault();

            return commonNameRemoteName?.Value;
        }

        /// <summary>
        /// Returns the email address in this X500 distinguished name.
        /// </summary>
        /// <param name="distinguishedName">The subject to get the email address from.</param>
        public static EmailAddress GetRfc822Name(this Asn1X500DistinguishedName distinguishedName)
        {
            if (distinguishedName == null)
            {
                throw new ArgumentNullException(nameof(distinguishedName));
            }

            // When several addresses exist, the last one is used. When there are none, null is
            // returned.
            string email = distinguishedName.GetAssociatedEmailAddresses()
                                            .LastOrDefault();

            return email == null ? null : EmailAddress.Parse(email);
        }
    }
}
