/*
 * Abstract base for receive connectors that fetch mail, adding polling and transport settings to
 * the name, connection security and certificate thumbprint of
 * ReceiveConnectorConfigurationElement. The serialization constructor passes straight through, so
 * restoring relies on the base. Defaults are TimeSpan strings converted on read: "0:30:00" is 30
 * minutes and "0:03:00" is 3 minutes.
 */
using System;
using System.Configuration;
using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Common ConfigurationElement for pull-Receiving connectors.
    /// </summary>
    [Serializable]
    public abstract class PullReceiveConnectorConfigurationElement : ReceiveConnectorConfigurationElement
    {
        protected PullReceiveConnectorConfigurationElement()
        {
        }

        /// <summary>
        /// Restores the element from its serialized configuration XML.
        /// </summary>
        protected PullReceiveConnectorConfigurationElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Pause between fetches; 30 minutes unless set.
        /// </summary>
        [ConfigurationProperty("downloadInterval", DefaultValue = "0:30:00")]
        public TimeSpan DownloadInterval
        {
            get { return (TimeSpan)this["downloadInterval"]; }
            set { this["downloadInterval"] = value; }
        }

        /// <summary>
        /// Defaults to true when the attribute is absent.
        /// </summary>
        [ConfigurationProperty("deleteMessagesFromServer", DefaultValue = true)]
        public bool DeleteMessagesFromServer
        {
            get { return (bool)this["deleteMessagesFromServer"]; }
            set { this["deleteMessagesFromServer"] = value; }
        }

        [ConfigurationProperty("sendTimeout", DefaultValue = "0:03:00")]
        public TimeSpan SendTimeout
        {
            get { return (TimeSpan)this["sendTimeout"]; }
            set { this["sendTimeout"] = value; }
        }

        [ConfigurationProperty("receiveTimeout", DefaultValue = "0:03:00")]
        public TimeSpan ReceiveTimeout
        {
            get { return (TimeSpan)this["receiveTimeout"]; }
            set { this["receiveTimeout"] = value; }
        }
    }
}
