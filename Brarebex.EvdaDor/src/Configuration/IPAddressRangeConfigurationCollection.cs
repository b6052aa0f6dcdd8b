/*
 * Keyed collection of IP address range elements, each keyed by a Subnet built from its address and
 * subnet size. The sequence constructor rejects a null sequence and then adds the items one by
 * one.
 */
using System.Configuration;
using System.Collections.Generic;
using Brarebex.Configuration;
using Brarebex.Net;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(IPAddressRangeConfigurationElement))]
    public class IPAddressRangeConfigurationCollection : ConfigurationElementCollection<IPAddressRangeConfigurationElement, Subnet>
    {
        public IPAddressRangeConfigurationCollection()
        {
        }

        public IPAddressRangeConfigurationCollection(IEnumerable<IPAddressRangeConfigurationElement> items)
        {
            if(items == null)
            {
                throw new System.ArgumentNullException(nameof(items));
            }

            foreach(var item in items)
            {
                Add(item);
            }
        }

        protected override object GetElementKey(IPAddressRangeConfigurationElement element)
        {
            // The key is rebuilt from the element's current address and size each time it is
            // requested.
            return new Subnet(element.Address, element.SubnetSize);
        }
    }
}
