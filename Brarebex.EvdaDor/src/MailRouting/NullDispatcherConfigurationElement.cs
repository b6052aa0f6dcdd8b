using System;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Die Konfiguration für einen Null Weiterleiter
    /// </summary>
    [Serializable]
    internal sealed class NullDispatcherConfigurationElement : SmtpDispatcherConfigurationElement
    {
        /// <summary>
        /// Der Name des Elements im XML
        /// </summary>
        internal const string ElementName = "nullDispatcher";

        /// <summary>
        /// Der Name des Elements im XML.
        /// </summary>
        public override string ConfigurationElementName => ElementName;
    }
}
