using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Mime;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Configuration;
using Brarebex.EvdaDor.Security;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Telekom de-mail receiver profile configuration
    /// </summary>
    [Serializable]
    public sealed class TelekomDeMailReceiveConnectorConfigurationElement : PullReceiveConnectorConfigurationElement, IDeMailConnector
    {
        /// <summary>
        /// XML element name constant.
        /// </summary>
        public const string ElementName = "telekomDeMailReceiveConnector";

        /// <summary>
        /// Constructor used for deserialization.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        private TelekomDeMailReceiveConnectorConfigurationElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes an new instance of the <see cref="TelekomDeMailReceiveConnectorConfigurationElement"/> class.
        /// </summary>
        public TelekomDeMailReceiveConnectorConfigurationElement()
        {
        }

        /// <summary>
        /// Name of the provider profile associated with this connector.
        /// </summary>
        [ConfigurationProperty("providerName")]
        public string ProviderName
        {
            // This must match the Name of a configured provider profile for the connector to find
            // its profile.
            get { return (string)base["providerName"]; }
            set { base["providerName"] = value; }
        }

        /// <summary>
        /// XML element name constant.
        /// </summary>
        public override string ConfigurationElementName
        {
            get { return ElementName; }
        }

        /// <inheritdoc cref="ExportableConfigurationElement.DefaultName" />
        protected override string DefaultName
        {
            // This is the name used when none has been set on the connector.
            get { return "Telekom De-Mail"; }
        }

        /// <summary>
        /// Mapping for addresses not representing a de-mail inbox.
        /// </summary>
        [ConfigurationProperty("fallbackAddressMapping")]
        public FallbackAddressToMailboxMappingConfigurationElementCollection FallbackAddressMapping => (FallbackAddressToMailboxMappingConfigurationElementCollection)this["fallbackAddressMapping"];

        /// <inheritdoc />
        public IEnumerable<string> UsedDeMailDomains => FallbackAddressMapping.Select(e => e.MailboxName);
    }
}
