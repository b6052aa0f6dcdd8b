/*
 * Holds two free-form strings read from configuration: one prefix text for inbound mails and one
 * for outbound mails. No defaults or checks are applied here.
 */
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class ContentFilterMessagePrefixesConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("inboundMails")]
        public string InboundMails
        {
            get { return (string) this["inboundMails"]; }
            set { this["inboundMails"] = value; }
        }

        [ConfigurationProperty("outboundMails")]
        public string OutboundMails
        {
            get { return (string) this["outboundMails"]; }
            set { this["outboundMails"] = value; }
        }
    }
}
