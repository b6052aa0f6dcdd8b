/*
 * Groups local IP addresses and local hostnames into two separate collections of the same group
 * type. Both are exposed read-only, as the nested elements ipAddresses and hostnames.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class LocalHostnamesAndIpAddressesConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("ipAddresses")]
        public LocalAddressConfigurationElementCollection IpAddresses =>
            (LocalAddressConfigurationElementCollection) this["ipAddresses"];

        [ConfigurationProperty("hostnames")]
        public LocalAddressConfigurationElementCollection Hostnames =>
            (LocalAddressConfigurationElementCollection) this["hostnames"];
    }
}
