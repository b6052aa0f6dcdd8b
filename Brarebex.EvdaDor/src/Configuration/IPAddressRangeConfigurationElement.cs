/*
 * Stores one IP range as an address plus an optional prefix size, and keeps a computed Subnet in
 * step with them. Both setters and PostDeserialize rebuild Subnet, because Subnet is not a
 * configuration property and would otherwise stay unset after loading. A missing id is filled with
 * a new GUID each time the element is loaded.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Net;

using Brarebex.Configuration;
using Brarebex.Net;

namespace Brarebex.EvdaDor.Configuration
{
    /// <summary>
    /// Represents a range of valid IP addresses.
    /// </summary>
    public class IPAddressRangeConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Stable identifier of the range.
        /// </summary>
        [ConfigurationProperty("id", IsRequired = true)]
        public Guid Id
        {
            get { return (Guid) this["id"]; }
            set { this["id"] = value; }
        }

        /// <summary>
        /// Gets or sets the value for the IP address.
        /// </summary>
        [ConfigurationProperty("address", IsRequired = true)]
        [TypeConverter(typeof(IPAddressConverter))]
        public IPAddress Address
        {
            get { return (IPAddress) this["address"]; }
            set
            {
                this["address"] = value;
                UpdateSubnet();
            }
        }

        [ConfigurationProperty("subnetSize")]
        public int? SubnetSize
        {
            get { return (int?) this["subnetSize"]; }
            set
            {
                this["subnetSize"] = value;
                UpdateSubnet();
            }
        }

        public Subnet Subnet { get; private set; }

        protected override void PostDeserialize()
        {
            // A missing address becomes IPAddress.None. It is assigned through the setter, so
            // Subnet is built from it.
            if (Address == null)
            {
                Address = IPAddress.None;
            }

            // This call is still needed when the address was present. Loading writes values
            // through the indexer rather than the setters, so Subnet has not been built yet.
            UpdateSubnet();

            base.PostDeserialize();
        }

        private void UpdateSubnet()
        {
            Subnet = new Subnet(Address, SubnetSize);
        }

        protected override object OnRequiredPropertyNotFound(string name)
        {
            if (name == "id")
            {
                // Each call produces a fresh GUID, so an element without an id gets a different
                // one on every load.
                return Guid.NewGuid();
            }

            return base.OnRequiredPropertyNotFound(name);
        }
    }
}
