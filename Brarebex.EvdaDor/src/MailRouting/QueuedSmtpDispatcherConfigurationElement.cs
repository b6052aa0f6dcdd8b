using System;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// The configuration of a dispatcher that hands the mails to the send queue.
    /// </summary>
    [Serializable]
    public sealed class QueuedSmtpDispatcherConfigurationElement : SmtpDispatcherConfigurationElement
    {
        /// <summary>
        /// The name of the element in the XML.
        /// </summary>
        internal const string ElementName = "queuedDispatcher";

        public override string ConfigurationElementName => ElementName;
    }
}
