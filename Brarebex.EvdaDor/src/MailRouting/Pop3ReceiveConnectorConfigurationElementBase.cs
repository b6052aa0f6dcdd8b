using System;
using System.Configuration;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Konfigurationselement für einen Receive Connector für Pop3
    /// </summary>
    [Serializable]
    public abstract class Pop3ReceiveConnectorConfigurationElementBase : PullReceiveConnectorConfigurationElement
    {
        /// <summary>
        /// Der Name des Elements in der Konfigurationsdatei
        /// </summary>
        public override string ConfigurationElementName
        {
            // Every derived class shares this element name unless it overrides it.
            get { return "pop3ReceiveConnector"; }
        }

        /// <summary>
        /// Der Adresse die verwendet wird um eine Verbindung aufzubauen
        /// </summary>
        [ConfigurationProperty("hostName", IsRequired = false)]
        public string HostName
        {
            get { return (string)this["hostName"]; }
            set { this["hostName"] = value; }
        }

        /// <summary>
        /// Der Tcp-Port auf den verbunden wird.
        /// </summary>
        [ConfigurationProperty("port", IsRequired = false, DefaultValue = 110)]
        public int Port
        {
            // Defaults to 110 when the attribute is absent.
            get { return (int)this["port"]; }
            set { this["port"] = value; }
        }

        /// <summary>
        /// Authentifizierung für die Verbindung
        /// </summary>
        [ConfigurationProperty("authentication")]
        public NetworkAuthenticationConfigurationElement Authentication
        {
            get { return (NetworkAuthenticationConfigurationElement)this["authentication"]; }
            set { this["authentication"] = value; }
        }

        /// <summary>
        /// Eine einem bestimmten Benutzer zugeordnete Absenderadresse.
        /// </summary>
        [ConfigurationProperty("associatedInternalMailAddress")]
        [System.ComponentModel.TypeConverter(typeof(EmailAddressTypeConverter))]
        public EmailAddress AssociatedInternalMailAddress
        {
            get { return (EmailAddress)this["associatedInternalMailAddress"]; }
            set { this["associatedInternalMailAddress"] = value; }
        }

        /// <summary>
        /// Maximale Anzahl an Mails, die zu einem Zeitpunkt bei einer Anfrage zurückgeliefert werden.
        /// </summary>
        [ConfigurationProperty("maximumMailsToRetrievePerSession", DefaultValue = 25)]
        public int MaximumMailsToRetrievePerSession
        {
            // Defaults to 25 when the attribute is absent.
            get { return (int)this["maximumMailsToRetrievePerSession"]; }
            set { this["maximumMailsToRetrievePerSession"] = value; }
        }

        /// <summary>
        /// Defaults to 30 minutes.
        /// </summary>
        [ConfigurationProperty("timeout", DefaultValue = "0:30:00")]
        public TimeSpan Timeout
        {
            get { return (TimeSpan)this["timeout"]; }
            set { this["timeout"] = value; }
        }
    }
}
