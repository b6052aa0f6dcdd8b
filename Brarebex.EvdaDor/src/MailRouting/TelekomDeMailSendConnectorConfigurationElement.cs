using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Send connector for Telekom De-Mail. Obsoleted in 14.0.
    /// </summary>
    [System.Obsolete("Obsoleted in 14.0")]
    [System.Serializable]
    public sealed class TelekomDeMailSendConnectorConfigurationElement : DeMailSendConnectorConfigurationElement
    {
        /// <summary>
        /// XML element name constant.
        /// </summary>
        public const string ElementName = "telekomDeMailSendConnector";

        /// <summary>
        /// Constructor used for deserialization.
        /// </summary>
        /// <param name="info"><see cref="SerializationInfo"/></param>
        /// <param name="context"><see cref="StreamingContext"/></param>
        private TelekomDeMailSendConnectorConfigurationElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes an new instance of the <see cref="TelekomDeMailSendConnectorConfigurationElement"/> class.
        /// </summary>
        public TelekomDeMailSendConnectorConfigurationElement()
        {
        }

        /// <summary>
        /// Key of the configuration element.
        /// </summary>
        public override string Key
        {
            // The key is taken from the Id rather than the display name, so renaming the connector
            // keeps it the same entry.
            get { return Id.ToString(); }
        }

        /// <summary>
        /// XML element name constant.
        /// </summary>
        public override string ConfigurationElementName
        {
            // Existing configuration is stored under this element name, so it must stay unchanged
            // for old entries to load.
            get { return ElementName; }
        }

        /// <summary>
        /// Name of the profile associated with the connector.
        /// </summary>
        [ConfigurationProperty("providerName")]
        public string ProviderName
        {
            // This names the associated profile, in the same way as the receive connector's
            // provider name.
            get { return (string)base["providerName"]; }
            set { base["providerName"] = value; }
        }
    }
}
