/*
 * Collection of receive connectors of several element types, where the static constructor
 * registers each type under its element name and each entry is keyed by its Key property.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// A collection of receive connectors.
    /// </summary>
    [ConfigurationCollection(typeof(ReceiveConnectorConfigurationElement))]
    public sealed class ReceiveConnectorConfigurationElementCollection : DynamicConfigurationElementCollection<ReceiveConnectorConfigurationElement, string>
    {
        static ReceiveConnectorConfigurationElementCollection()
        {
            RegisterType<SmtpReceiveConnectorConfigurationElement>("smtpReceiveConnector");
            RegisterType<Pop3ReceiveConnectorConfigurationElement>(Pop3ReceiveConnectorConfigurationElement.ElementName);
            RegisterType<MentanaClaimsoftDeMailReceiveConnectorConfigurationElement>(MentanaClaimsoftDeMailReceiveConnectorConfigurationElement.ElementName);
            RegisterType<As2ReceiveConnectorConfigurationElement>("as2ReceiveConnector");
            RegisterType<TelekomDeMailReceiveConnectorConfigurationElement>(TelekomDeMailReceiveConnectorConfigurationElement.ElementName);
        }

        protected override object GetElementKey(ReceiveConnectorConfigurationElement element)
        {
            // Key differs per type: the base returns Name, the De-Mail connector its fixed element
            // name, and a Pop3 connector "Pop3 host_port_user", e.g. "Pop3 mx1_110_user1" for host
            // mx1, port 110, user user1, with InvalidUsername as the user when Authentication is
            // null.
            return element.Key;
        }
    }
}
