/*
 * Maps remote subnets to the local source address used for outgoing TCP connections, with entries
 * added as subnet items.
 */
using System.Configuration;
using System.Linq;
using System.Net;
using Brarebex.Configuration;
using Brarebex.Net;
using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    [ConfigurationCollection(typeof(RoutingOptionConfigurationElement), AddItemName = "subnet")]
    public sealed class RoutingOptionConfigurationElementCollection : ConfigurationElementCollection<RoutingOptionConfigurationElement, string>
    {
        public IPAddress GetLocalAddressForRemoteAddress(IPAddress address)
        {
            // Entries are checked in collection order and the first subnet containing the address
            // wins; with no match the result is IPAddress.Any.
            return this.Where(localAddressConfig => localAddressConfig.Subnet.Contains(address))
                .Select(localAddressConfig => localAddressConfig.SourceIPAddress)
                .DefaultIfEmpty(IPAddress.Any)
                .First();
        }

        protected override object GetElementKey(RoutingOptionConfigurationElement element)
        {
            return new Subnet(element.Address, element.SubnetSize);
        }
    }
}
