using System;
using System.Configuration;
using System.Security.Cryptography;

using Brarebex.Configuration;
using Brarebex.EvdaDor.Properties;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Konfigurationselement für AS2-Sendeverbinder
    /// </summary>
    [Obsolete("Obsoleted in 14.0")]
    public sealed class AS2SendConnectorConfigurationElement : SendConnectorConfigurationElement
    {
        /// <inheritdoc />
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// Der Name des Konfigurationselements
        /// </summary>
        public const string ElementName = "as2SendConnector";

        /// <summary>
        /// Der Benutzername.
        /// </summary>
        [ConfigurationProperty("username")]
        public string Username
        {
            // The value is read and stored through the base element's indexer under the attribute
            // name, so renaming the key string breaks existing configuration files.
            get { return (string)this["username"]; }
            set { this["username"] = value; }
        }

        /// <summary>
        /// Das Kennwort.
        /// </summary>
        [ConfigurationProperty("password")]
        public string Password
        {
            // The password is held here as it appears in the configuration attribute; nothing in
            // this class protects it.
            get { return (string)this["password"]; }
            set { this["password"] = value; }
        }

        /// <summary>
        /// Die AS2 Basis URL.
        /// </summary>
        [ConfigurationProperty("url")]
        public Uri Url
        {
            // The attribute is converted to a Uri when read, so a value that is not a valid URI
            // fails at load time, not at send time.
            get { return (Uri)this["url"]; }
            set { this["url"] = value; }
        }

        /// <summary>
        /// Der Fingerabdruck des Signierungszertifikats.
        /// </summary>
        [ConfigurationProperty("signatureCertificateThumbprint")]
        public string SignatureCertificateThumbprint
        {
            get { return (string)this["signatureCertificateThumbprint"]; }
            set { this["signatureCertificateThumbprint"] = value; }
        }

        /// <summary>
        /// Der Fingerabdruck des Verschlüsselungszertifikat.
        /// </summary>
        [ConfigurationProperty("encryptionCertificateThumbprint")]
        public string EncryptionCertificateThumbprint
        {
            get { return (string)this["encryptionCertificateThumbprint"]; }
            set { this["encryptionCertificateThumbprint"] = value; }
        }

        /// <summary>
        /// Die ID des AS2-Senders.
        /// </summary>
        [ConfigurationProperty("senderId")]
        public string SenderId
        {
            get { return (string)this["senderId"]; }
            set { this["senderId"] = value; }
        }

        /// <summary>
        /// Die ID des AS2-Empfängers.
        /// </summary>
        [ConfigurationProperty("receiverId")]
        public string ReceiverId
        {
            get { return (string)this["receiverId"]; }
            set { this["receiverId"] = value; }
        }

        /// <inheritdoc />
        public override bool IsLocalDelivery
        {
            // An AS2 connector always sends to a remote partner, so this is fixed to false and
            // assignments are ignored.
            get => false;
            // The setter exists only to satisfy the base contract; writing true has no effect.
            set { }
        }

        /// <inheritdoc />
        public override string Key => Name;


        /// <summary>
        /// Gibt an ob eine Zustellquittung (signed receipt) angefordert werden soll.
        /// </summary>
        [ConfigurationProperty("requestSignedReceipt", DefaultValue = true)]
        public bool RequestSignedReceipt
        {
            // Defaults to true when the attribute is absent, so a receipt is requested unless it
            // is switched off explicitly.
            get { return (bool)this["requestSignedReceipt"]; }
            set { this["requestSignedReceipt"] = value; }
        }

        /// <summary>
        /// Gibt die AS2-Domain an für die der Connector zuständig ist.
        /// </summary>
        [ConfigurationProperty("routingDomain", IsRequired = false)]
        public string RoutingDomain
        {
            // Optional; when the attribute is absent the getter returns null.
            get { return (string)this["routingDomain"]; }
            set { this["routingDomain"] = value; }
        }

        /// <summary>
        /// Das Verzeichnis in das die AS2-Nachrichten für die interne Fehlersuche heruntergeladen werden sollen.
        /// </summary>
        [ConfigurationProperty("debuggingDirectory", IsRequired = false)]
        public string DebuggingDirectory
        {
            // Optional; a null value here is an expected state and callers must handle it.
            get { return (string)this["debuggingDirectory"]; }
            set { this["debuggingDirectory"] = value; }
        }

        /// <summary>
        /// Das zweite Verschlüsselungszertifikat
        /// </summary>
        [ConfigurationProperty("additionalEncryptionCertificateThumbprint", IsRequired = false)]
        public string AdditionalEncryptionCertificateThumbprint
        {
            // Optional second certificate; may be null when only one encryption certificate is
            // configured.
            get { return (string)this["additionalEncryptionCertificateThumbprint"]; }
            set { this["additionalEncryptionCertificateThumbprint"] = value; }
        }

        /// <summary>
        ///     Der zu verwendende Hashing Algorithmus
        /// </summary>
        [ConfigurationProperty("hashAlgorithm", DefaultValue = MessageIntegrityCheckAlgorithm.Sha512)]
        public MessageIntegrityCheckAlgorithm HashAlgorithm
        {
            // Defaults to Sha512 when the attribute is absent.
            get => (MessageIntegrityCheckAlgorithm)this["hashAlgorithm"];
            set => this["hashAlgorithm"] = value;
        }

        /// <summary>
        ///     Der zu verwendende Verschlüsselungsalgorithmus
        /// </summary>
        [ConfigurationProperty("encryptionAlgorithm", DefaultValue = EncryptionAlgorithm.Aes256Cbc)]
        public EncryptionAlgorithm EncryptionAlgorithm
        {
            // Defaults to Aes256Cbc when the attribute is absent.
            get => (EncryptionAlgorithm)this["encryptionAlgorithm"];
            set => this["encryptionAlgorithm"] = value;
        }

        /// <summary>
        ///     Der zu verwendende Signierungspadding Algorithmus
        /// </summary>
        [ConfigurationProperty("signaturePaddingAlgorithm", DefaultValue = RSASignaturePaddingMode.Pss)]
        public RSASignaturePaddingMode SignaturePaddingAlgorithm
        {
            // Defaults to Pss when the attribute is absent; changing the default alters the
            // signatures produced for existing configurations that omit it.
            get => (RSASignaturePaddingMode)this["signaturePaddingAlgorithm"];
            set => this["signaturePaddingAlgorithm"] = value;
        }

        /// <summary>
        ///     Der zu verwendende Verschlüsselungspadding Algorithmus
        /// </summary>
        [ConfigurationProperty("encryptionPaddingAlgorithm", DefaultValue = RSAEncryptionPaddingMode.Oaep)]
        public RSAEncryptionPaddingMode EncryptionPaddingAlgorithm
        {
            // Defaults to Oaep when the attribute is absent.
            get => (RSAEncryptionPaddingMode)this["encryptionPaddingAlgorithm"];
            set => this["encryptionPaddingAlgorithm"] = value;
        }
    }
}
