using System.Configuration;
using System.Net;
using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Binds an IP address range to the local source address used for outgoing connections to it.
    /// </summary>
    public sealed class RoutingOptionConfigurationElement : IPAddressRangeConfigurationElement
    {
        /// <summary>
        /// Get or set value indiciating if the local IPAddress to use in TCP operations.
        /// </summary>
        [ConfigurationProperty("sourceIPAddress", IsRequired = true)]
        [System.ComponentModel.TypeConverter(typeof(IPAddressConverter))]
        public IPAddress SourceIPAddress
        {
            // Required. Converted through IPAddressConverter.
            get { return (IPAddress)this["sourceIPAddress"]; }
            set { this["sourceIPAddress"] = value; }
        }
    }
}
