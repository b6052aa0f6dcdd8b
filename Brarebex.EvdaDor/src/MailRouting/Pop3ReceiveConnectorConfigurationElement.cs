using System;
using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Konfigurationselement für einen Receive Connector für Pop3
    /// </summary>
    [Serializable]
    public class Pop3ReceiveConnectorConfigurationElement : Pop3ReceiveConnectorConfigurationElementBase
    {
        /// <summary>
        /// Der Name des Elements in der Konfigurationsdatei
        /// </summary>
        public const string ElementName = "pop3ReceiveConnector";

        /// <summary>
        /// Die Methode, wie der Empfänger der Mail vom EvdaDor ermittelt wird.
        /// </summary>
        [ConfigurationProperty("recipientAddressResolution", DefaultValue = Pop3RecipientAddressResolution.AlwaysUseAssociatedInternalMailAddress)]
        public Pop3RecipientAddressResolution RecipientAddressResolution
        {
            get => (Pop3RecipientAddressResolution)this["recipientAddressResolution"];
            set => this["recipientAddressResolution"] = value;
        }

        /// <summary>
        /// Combines host, port and user name, e.g. "Pop3 mail.example_110_bob". With no
        /// authentication the placeholder "InvalidUsername" is used.
        /// </summary>
        public override string Key => $"Pop3 {HostName}_{Port}_{(Authentication != null ? Authentication.Username : "InvalidUsername")}";

        /// <summary>
        /// Used as Name when the loaded name is empty.
        /// </summary>
        protected override string DefaultName => "Pop3 " + HostName;
    }
}
