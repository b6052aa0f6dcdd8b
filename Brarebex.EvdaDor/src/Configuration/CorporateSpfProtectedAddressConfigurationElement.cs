/*
 * Corporate mail server entry that carries only a comment and owned domains, written under the
 * element name "spfProtectedLocalAddress". Its Id is that element name, so every instance reports
 * the same Id.
 */
using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0.")]
    public sealed class CorporateSpfProtectedAddressConfigurationElement : CorporateMailServerWithAssociatedDomainsConfigurationElement
    {
        public const string ElementName = "spfProtectedLocalAddress";

        public override string ConfigurationElementName
        {
            get { return ElementName; }
        }

        public CorporateSpfProtectedAddressConfigurationElement()
        {
        }

        /// <summary>
        /// Both arguments go straight to the base constructor; a null domain sequence leaves the
        /// collection empty.
        /// </summary>
        public CorporateSpfProtectedAddressConfigurationElement(string comment, IEnumerable<string> associatedOwnedDomains) : base(comment, associatedOwnedDomains)
        {

        }

        public override string Id
        {
            get { return ConfigurationElementName; }
        }
    }
}
