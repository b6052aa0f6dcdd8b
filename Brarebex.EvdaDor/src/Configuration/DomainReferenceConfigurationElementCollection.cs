/*
 * Keyed collection of domain references, keyed by each element's Name. The second constructor
 * hands an initial set of elements to the base class.
 */
using System.Configuration;
using System.Collections.Generic;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(DomainReferenceConfigurationElement))]
    public sealed class DomainReferenceConfigurationElementCollection : ConfigurationElementCollection<DomainReferenceConfigurationElement, string>
    {
        public DomainReferenceConfigurationElementCollection()
        {
        }

        public DomainReferenceConfigurationElementCollection(IEnumerable<DomainReferenceConfigurationElement> elements) : base(elements)
        {
        }

        protected override object GetElementKey(DomainReferenceConfigurationElement element)
        {
            // A null element throws when Name is read.
            return element.Name;
        }
    }
}
