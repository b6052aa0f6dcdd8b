using System;
using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Einstellungen für die Zustellung an Office 365.
    /// </summary>
    [Obsolete("Obsoleted in 14.0")]
    public class Office365InboundSendConnectorConfigurationElement : SendConnectorConfigurationElement
    {
        /// <summary>
        /// Der Name des Elements im XML.
        /// </summary>
        public const string ElementName = "office365Inbound";

        /// <summary>
        /// Der Name des Elements im XML.
        /// </summary>
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// Always true; the setter ignores any value.
        /// </summary>
        public override bool IsLocalDelivery
        {
            get { return true; }
            set {}
        }

        /// <summary>
        /// A fixed key, so only one such connector can be held per key.
        /// </summary>
        public override string Key => ElementName;

        /// <summary>
        /// Certificate pin attributes are accepted and discarded, so configuration files that still
        /// contain them load without error.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            if (name == "tlsCertificatePin" || name == "clearTextTlsCertificatePin")
            {
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        /// <summary>
        /// Der Thumbprint des Zertifikates für eine MTLS-Verbindung.
        /// </summary>
        [ConfigurationProperty("tlsCertificateThumbprint")]
        public string TlsCertificateThumbprint
        {
            get => (string) this["tlsCertificateThumbprint"];
            set => this["tlsCertificateThumbprint"] = value;
        }

        /// <summary>
        /// Die Kosten für das Weiterleiten von Mails über den Connector.
        /// </summary>
        [ConfigurationProperty("cost")]
        public int Cost
        {
            // Has no default value, so it reads as 0 when the attribute is absent.
            get => (int) this["cost"];
            set => this["cost"] = value;
        }
    }
}
