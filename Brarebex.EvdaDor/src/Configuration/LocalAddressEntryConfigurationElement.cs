/*
 * A single local address entry holding only a name, which its collection uses as the entry key.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class LocalAddressEntryConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("name")]
        public string Name
        {
            get => (string) this["name"];
            set => this["name"] = value;
        }
    }
}
