/*
 * Holds a primary and a secondary DNS server address. Each is stored as an attribute and converted
 * between text and IPAddress by IPAddressConverter. Neither has a default, so an absent attribute
 * reads as null.
 */
using System.ComponentModel;
using System.Configuration;
using System.Net;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class DnsServerConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("primaryServer")]
        [TypeConverter(typeof(IPAddressConverter))]
        public IPAddress PrimaryServer
        {
            get { return (IPAddress)this["primaryServer"]; }
            set { this["primaryServer"] = value; }
        }

        [ConfigurationProperty("secondaryServer")]
        [TypeConverter(typeof(IPAddressConverter))]
        public IPAddress SecondaryServer
        {
            get { return (IPAddress)this["secondaryServer"]; }
            set { this["secondaryServer"] = value; }
        }
    }
}
