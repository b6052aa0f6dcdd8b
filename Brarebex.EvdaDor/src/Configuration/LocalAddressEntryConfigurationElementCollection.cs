/*
 * A collection of local address entries, written as localAddressEntry items and keyed by entry
 * name. It can be created empty or prefilled from a sequence that is handed to the base
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(LocalAddressConfigurationElement), AddItemName = "localAddressEntry")]
    public class LocalAddressEntryConfigurationElementCollection : ConfigurationElementCollection<LocalAddressEntryConfigurationElement, string>
    {
        public LocalAddressEntryConfigurationElementCollection()
        {
        }

        public LocalAddressEntryConfigurationElementCollection(IEnumerable<LocalAddressEntryConfigurationElement> items) : base(items)
        {
        }

        protected override object GetElementKey(LocalAddressEntryConfigurationElement element)
        {
            // Null elements throw ArgumentNullException instead of yielding a key.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Name;
        }
    }
}
