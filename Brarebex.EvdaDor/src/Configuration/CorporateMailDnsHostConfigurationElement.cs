/*
 * Corporate mail server entry identified by a DNS host name, written under the element name
 * "dnsHost". DnsName has a private setter, so it is set only by the constructor or when
 * configuration is loaded. Comment and owned domains are optional in the constructor and default
 * to null.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0.")]
    public class CorporateMailDnsHostConfigurationElement : CorporateMailServerWithAssociatedDomainsConfigurationElement
    {
        public const string ElementName = "dnsHost";

        /// <summary>
        /// Initializes a new instance of the <see cref="CorporateMailDnsHostConfigurationElement"/> class.
        /// </summary>
        public CorporateMailDnsHostConfigurationElement()
        {
        }

        public override string ConfigurationElementName
        {
            get { return ElementName; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CorporateMailDnsHostConfigurationElement"/> class.
        /// </summary>
        /// <param name="dnsName">The DNS name.</param>
        public CorporateMailDnsHostConfigurationElement(string dnsName, string comment = null, IEnumerable<string> associatedOwnedDomains = null) : base(comment, associatedOwnedDomains)
        {
            // Both null and empty names throw ArgumentNullException, after the base constructor
            // has already run.
            if (string.IsNullOrEmpty(dnsName))
            {
                throw new ArgumentNullException(nameof(dnsName));
            }

            DnsName = dnsName;
        }

        [ConfigurationProperty("dnsName", IsRequired = false)]
        public string DnsName
        {
            get { return (string)this["dnsName"]; }
            private set { this["dnsName"] = value; }
        }

        public override string Id
        {
            // Id prefixes the name with "dns:", so "host1" gives "dns:host1". An unset name gives
            // just "dns:".
            get { return "dns:" + DnsName; }
        }
    }
}
