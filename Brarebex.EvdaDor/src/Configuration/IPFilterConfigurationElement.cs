using System;
using System.Configuration;
using System.Linq;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    /// <summary>
    /// Represents an IP Filter configuration.
    /// </summary>
    public sealed class IPFilterConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets the addresses.
        /// </summary>
        [ConfigurationProperty("addresses")]
        public IPAddressRangeConfigurationCollection Addresses
        {
            get { return (IPAddressRangeConfigurationCollection) this["addresses"]; }
            set { this["addresses"] = value; }
        }

        /// <summary>
        /// Internal senders were available in 9.2 and below. They were handled
        /// separately from IP ranges there. They are now just IP ranges with a
        /// SenderIP condition. To upgrade the configuration we keep local
        /// information in this and the rule structure using this.
        /// </summary>
        [Obsolete("Upgrade from version <10 to 10.")]
        internal bool? WasScopedToCorporateSenders { get; set; }

        /// <summary>
        /// Returns <c>true</c> if <paramref name="address"/> is matched by this IP filter configuration.
        /// i.e. If its in one of the configured ranges.
        /// </summary>
        /// <param name="address">The address to test.</param>
        /// <returns><c>true</c> if <paramref name="address"/> is matched by this IP filter config.</returns>
        public bool IsMatch(System.Net.IPAddress address)
        {
            // An empty range list matches every address, so a filter with no ranges does not
            // restrict anything.
            return Addresses.Count <= 0 || Addresses.Where(addressRange => addressRange.Subnet.Contains(address)).Any();
        }

        /// <summary>
        /// The old "type" attribute is accepted and recorded so the settings can still be upgraded.
        /// Only the value "InternalSender" gives true, and any other value gives false.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            if (name == "type")
            {
                WasScopedToCorporateSenders = value == "InternalSender";
                return true;
            }
            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
