/*
 * A named group of local address entries. Key identifies the group within its parent collection,
 * and Addresses holds the entries, each keyed by its own name.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class LocalAddressConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("key")]
        public string Key
        {
            get => (string) this["key"];
            set => this["key"] = value;
        }

        [ConfigurationProperty("addresses")]
        public LocalAddressEntryConfigurationElementCollection Addresses
        {
            get => (LocalAddressEntryConfigurationElementCollection) this["addresses"];
            set => this["addresses"] = value;
        }
    }
}
