/*
 * Holds DNSSEC settings: an enable flag defaulting to true and a flag recording whether an issue
 * was dismissed, defaulting to false.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class DnsSecConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("isEnabled", DefaultValue = true)]
        public bool IsEnabled
        {
            get { return (bool)this["isEnabled"]; }
            set { this["isEnabled"] = value; }
        }

        [ConfigurationProperty("isIssueDismissed", DefaultValue = false)]
        public bool IsIssueDismissed
        {
            get { return (bool)this["isIssueDismissed"]; }
            set { this["isIssueDismissed"] = value; }
        }
    }
}
