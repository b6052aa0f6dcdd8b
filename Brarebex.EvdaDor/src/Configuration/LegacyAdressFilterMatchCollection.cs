/*
 * A collection of address filter matches that can be filled from a sequence. Each entry is keyed
 * by combining its type and match text.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [ConfigurationCollection(typeof(AddressFilterMatchConfigurationElement))]
    public class LegacyAdressFilterMatchCollection : ConfigurationElementCollection<AddressFilterMatchConfigurationElement, string>
    {
        public LegacyAdressFilterMatchCollection()
        {
        }

        public LegacyAdressFilterMatchCollection(IEnumerable<AddressFilterMatchConfigurationElement> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // Items are added in enumeration order through Add.
            foreach (AddressFilterMatchConfigurationElement item in items)
            {
                Add(item);
            }
        }

        protected override object GetElementKey(AddressFilterMatchConfigurationElement element)
        {
            // The key is the text of Type followed directly by Match, with no separator. For
            // example, type X with match abc gives Xabc.
            return element.Type + element.Match;
        }
    }
}
