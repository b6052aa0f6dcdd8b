/*
 * Holds a single DANE enable flag that reads true when the attribute is absent.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class DnsDaneConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("isEnabled", DefaultValue = true)]
        public bool IsEnabled
        {
            get => (bool)this["isEnabled"];
            set => this["isEnabled"] = value;
        }
    }
}
