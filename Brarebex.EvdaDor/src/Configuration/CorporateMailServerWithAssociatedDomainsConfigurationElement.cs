/*
 * Adds an owned-domain collection to the corporate mail server base. The protected constructor
 * fills it from a sequence of domain names.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0.")]
    public abstract class CorporateMailServerWithAssociatedDomainsConfigurationElement : CorporateMailServerConfigurationElement
    {
        protected CorporateMailServerWithAssociatedDomainsConfigurationElement()
        {
        }

        [ConfigurationProperty("associatedOwnedDomains")]
        public AssociatedOwnedDomainConfigurationElementCollection AssociatedOwnedDomains
        {
            get { return (AssociatedOwnedDomainConfigurationElementCollection)this["associatedOwnedDomains"]; }
        }

        protected CorporateMailServerWithAssociatedDomainsConfigurationElement(string comment, IEnumerable<string> associatedOwnedDomains) : base(comment)
        {
            // A null sequence leaves the collection empty and IsRestricted untouched. Otherwise
            // each name is wrapped in an AssociatedOwnedDomainConfigurationElement.
            if (associatedOwnedDomains != null)
            {
                AssociatedOwnedDomains.AddRange(associatedOwnedDomains.Select(e => new AssociatedOwnedDomainConfigurationElement { Name = e }));
                // This runs after the collection is filled, so IsRestricted becomes true only when
                // at least one domain was added; an empty sequence sets it to false.
                AssociatedOwnedDomains.IsRestricted = AssociatedOwnedDomains.Any();
            }
        }
    }
}
