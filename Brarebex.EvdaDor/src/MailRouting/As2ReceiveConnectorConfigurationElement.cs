/*
 * Describes an AS2 receive connector in the configuration file. Each setting is kept as an
 * attribute of the as2ReceiveConnector element and is read or written through the base element's
 * indexer. None of the attributes is marked as required.
 */
using System;
using System.Configuration;

#pragma warning disable 618

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Connector to receive mails sent using the AS2 protocol.
    /// </summary>
    [Serializable]
    public sealed class As2ReceiveConnectorConfigurationElement : ReceiveConnectorConfigurationElement
    {
        /// <summary>
        /// The element name of the connector in the configuration.
        /// </summary>
        public const string ElementName = "as2ReceiveConnector";

        /// <inheritdoc />
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// The recipient is stored as text in the configuration. The type converter turns it into
        /// an EmailAddress on load, and the getter casts the stored value back to that type.
        /// </summary>
        [ConfigurationProperty("recipient")]
        [System.ComponentModel.TypeConverter(typeof(Brarebex.Net.EmailAddressTypeConverter))]
        public Brarebex.Net.EmailAddress Recipient
        {
            get => (Brarebex.Net.EmailAddress)this["recipient"];
            set => this["recipient"] = value;
        }

        /// <summary>
        /// Holds a certificate thumbprint as plain text. This element does not look up or verify
        /// the certificate.
        /// </summary>
        [ConfigurationProperty("signatureCertificateThumbprint")]
        public string SignatureCertificateThumbprint
        {
            get => (string)this["signatureCertificateThumbprint"];
            set => this["signatureCertificateThumbprint"] = value;
        }

        [ConfigurationProperty("expectedPartnerCertificateThumbprint")]
        public string ExpectedPartnerCertificateThumbprint
        {
            get => (string)this["expectedPartnerCertificateThumbprint"];
            set => this["expectedPartnerCertificateThumbprint"] = value;
        }

        [ConfigurationProperty("ownId")]
        public string OwnId
        {
            get => (string)this["ownId"];
            set => this["ownId"] = value;
        }

        [ConfigurationProperty("partnerId")]
        public string PartnerId
        {
            get => (string)this["partnerId"];
            set => this["partnerId"] = value;
        }
    }
}
