/*
 * Configures which destination domains a connector handles, optionally narrowed by sender domain,
 * using wildcard patterns. The two Matches methods test a domain against these patterns. The
 * collection stores the elements keyed by the sender and destination patterns together.
 */
using System.Configuration;
using Brarebex.Configuration;
using InfiniTec;

namespace Brarebex.EvdaDor.MailRouting
{
    public sealed class ConnectorNamespaceConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("domainPattern", IsKey = true, IsRequired = true)]
        public string DestinationDomainPattern
        {
            get { return (string)this["domainPattern"]; }
            set { this["domainPattern"] = value; }
        }

        [ConfigurationProperty("senderDomainPattern", IsRequired = false, DefaultValue = "*")]
        public string SenderDomainPattern
        {
            get { return (string)this["senderDomainPattern"]; }
            set { this["senderDomainPattern"] = value; }
        }

        /// <summary>
        /// Returning true tells the configuration system that the attribute was handled, so an old
        /// cost attribute is skipped instead of causing a load error. Every other unknown name goes
        /// to the base behavior.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // For compatibility with previous version of EvdaDor
            if (name == "cost")
                return true;

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        public bool MatchesDestinationDomain(string domain)
        {
            return domain.MatchesWildcardPattern(DestinationDomainPattern);
        }

        public bool MatchesSenderDomain(string domain)
        {
            return domain.MatchesWildcardPattern(SenderDomainPattern);
        }
    }

    [ConfigurationCollection(typeof(ConnectorNamespaceConfigurationElement))]
    public sealed class ConnectorNamespaceConfigurationElementCollection : ConfigurationElementCollection<ConnectorNamespaceConfigurationElement, string>
    {
        public ConnectorNamespaceConfigurationElementCollection()
        {}

        public ConnectorNamespaceConfigurationElementCollection(System.Collections.Generic.IEnumerable<ConnectorNamespaceConfigurationElement> items) : base(items)
        {}

        /// <summary>
        /// The key combines both patterns. For example, destination "a.test" with the default
        /// sender "*" gives the key "*:a.test", so the same destination can appear again under
        /// another sender pattern.
        /// </summary>
        protected override object GetElementKey(ConnectorNamespaceConfigurationElement element)
        {
            return element.SenderDomainPattern + ":" + element.DestinationDomainPattern;
        }
    }
}
