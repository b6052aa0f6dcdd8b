/*
 * A collection of local address groups, written as localAddress items and keyed by each group's
 * Key string.
 */
using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(LocalAddressConfigurationElement), AddItemName = "localAddress")]
    public class LocalAddressConfigurationElementCollection : ConfigurationElementCollection<LocalAddressConfigurationElement, string>
    {
        protected override object GetElementKey(LocalAddressConfigurationElement element)
        {
            // A null element is rejected with ArgumentNullException instead of producing a key.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Key;
        }
    }
}
