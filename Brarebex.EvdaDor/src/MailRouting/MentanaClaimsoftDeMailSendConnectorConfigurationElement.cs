using System;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Einstellungen für einen De-Mail-Quittungsempfänger von Mentana-Claimsoft
    /// </summary>
    [Serializable]
    [Obsolete("Obsoleted in 14.0")]
    public sealed class MentanaClaimsoftDeMailSendConnectorConfigurationElement : DeMailSendConnectorConfigurationElement
    {
        /// <summary>
        /// Der Name des Elements im XML.
        /// </summary>
        public const string ElementName = "mentanaClaimsoftDeMailSendConnector";

        /// <summary>
        /// This key differs from ElementName.
        /// </summary>
        public override string Key => "Mentana-Claimsoft De-Mail";

        /// <summary>
        /// Der Name des Elements im XML.
        /// </summary>
        public override string ConfigurationElementName => ElementName;
    }
}
