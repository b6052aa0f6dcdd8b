using System;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Die Konfiguration für einen DNS Weiterleiter
    /// </summary>
    [Serializable]
    public sealed class DnsSmtpDispatcherConfigurationElement : SecurableSmtpDispatcherConfigurationElement
    {
        /// <summary>
        /// Der Name des Elements im XML
        /// </summary>
        internal const string ElementName = "dnsDispatcher";

        /// <summary>
        /// Der Name des Elements im XML.
        /// </summary>
        public override string ConfigurationElementName => ElementName;
    }
}
