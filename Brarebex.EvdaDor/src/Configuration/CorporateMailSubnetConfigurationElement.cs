/*
 * Corporate mail server entry identified by an IP subnet, a network address plus a prefix length,
 * written under the element name "subnet". NetworkAddress is converted to and from text by
 * IPAddressConverter. Both properties have private setters, so they are set only by the
 * constructor or configuration loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Net;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0.")]
    public class CorporateMailSubnetConfigurationElement : CorporateMailServerWithAssociatedDomainsConfigurationElement
    {
        public const string ElementName = "subnet";

        public override string ConfigurationElementName
        {
            get { return ElementName; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CorporateMailSubnetConfigurationElement"/> class.
        /// </summary>
        public CorporateMailSubnetConfigurationElement()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CorporateMailSubnetConfigurationElement"/> class.
        /// </summary>
        /// <param name="subnetAddress">The subnet address.</param>
        /// <param name="subnetMaskLength">Length of the subnet mask.</param>
        public CorporateMailSubnetConfigurationElement(IPAddress subnetAddress, int subnetMaskLength, string comment = null, IEnumerable<string> associatedOwnedDomains = null) : base(comment, associatedOwnedDomains)
        {
            // A null address throws before anything is stored on this element, though the base
            // constructor has already stored the comment and domains.
            NetworkAddress = subnetAddress ?? throw new ArgumentNullException(nameof(subnetAddress));
            SubnetMaskLength = subnetMaskLength;
        }

        [ConfigurationProperty("networkAddress", IsRequired = false)]
        [TypeConverter(typeof(IPAddressConverter))]
        public IPAddress NetworkAddress
        {
            get { return (IPAddress)this["networkAddress"]; }
            private set { this["networkAddress"] = value; }
        }

        [ConfigurationProperty("subnetMaskLength", IsRequired = false, DefaultValue = 0)]
        public int SubnetMaskLength
        {
            get { return (int)this["subnetMaskLength"]; }
            private set { this["subnetMaskLength"] = value; }
        }

        public override string Id => $@"subnet:{NetworkAddress}/{SubnetMaskLength}";
    }
}
