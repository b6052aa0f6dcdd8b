/*
 * Configuration section grouping DNS settings: server addresses, DANE and DNSSEC, each as a nested
 * element. Open reads the section through the supplied configuration manager under a fixed name.
 * Create builds an empty section and registers it under that same name, so both depend on
 * ConfigurationSectionName.
 */
using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class DnsConfigurationSection : ConfigurationSection
    {
        private const string ConfigurationSectionName = "brarebex.evdador.configuration.dns";

        [ConfigurationProperty("servers")]
        public DnsServerConfigurationElement Servers => (DnsServerConfigurationElement)base["servers"];

        [ConfigurationProperty("dane")]
        [Obsolete("Obsoleted in 14. Use Partner.Setting.IsDaneEnabled instead. It's tenant-dependant!")]
        public DnsDaneConfigurationElement Dane => (DnsDaneConfigurationElement)base["dane"];

        [ConfigurationProperty("dnssec")]
        public DnsSecConfigurationElement DnsSec => (DnsSecConfigurationElement)base["dnssec"];

        public static DnsConfigurationSection Open(IConfigurationManager configurationManager)
        {
            if (configurationManager == null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            return configurationManager.GetSection<DnsConfigurationSection>(ConfigurationSectionName);
        }

        public static DnsConfigurationSection Create(IConfigurationManager configurationManager)
        {
            if (configurationManager == null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            DnsConfigurationSection section = new DnsConfigurationSection();
            // The section is registered before it is returned, so the caller receives the instance
            // the manager was given and can fill it in.
            configurationManager.CreateSection(ConfigurationSectionName, section);

            return section;
        }
    }
}
