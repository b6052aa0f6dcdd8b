/*
 * An obsolete collection of owned domains, keyed by name.
 */
using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0")]
    [ConfigurationCollection(typeof(OwnedDomainElement))]
    public class OwnedDomainElementCollection : ConfigurationElementCollection<OwnedDomainElement, string>
    {
        protected override object GetElementKey(OwnedDomainElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Name;
        }

        /// <summary>
        /// Lookups ignore case using ordinal comparison, so key ABC finds a domain stored as abc.
        /// </summary>
        public override bool TryGet(string key, out OwnedDomainElement result)
        {
            return TryGet(key, StringComparer.OrdinalIgnoreCase, out result);
        }
    }
}
