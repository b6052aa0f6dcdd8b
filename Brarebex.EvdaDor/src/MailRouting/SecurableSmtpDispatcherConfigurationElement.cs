using System;
using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Der Basistyp für Konfigurationen. Diese haben die Fähigkeit Verschlüsselungsbezogene Informationen zu beinhalten.
    /// </summary>
    [Serializable]
    public abstract class SecurableSmtpDispatcherConfigurationElement : SmtpDispatcherConfigurationElement
    {
        /// <summary>
        /// Defaults to OptionalStartTls.
        /// </summary>
        [ConfigurationProperty("connectionSecurity", DefaultValue = NetworkConnectionSecurity.OptionalStartTls)]
        public NetworkConnectionSecurity ConnectionSecurity
        {
            get => (NetworkConnectionSecurity)this["connectionSecurity"];
            set => this["connectionSecurity"] = value;
        }

        /// <summary>
        /// The thumbprint of a client certificate that will be used for setting up a MTLS connection.
        /// To disable the offering of a client certificate the value should set to null (which is the default).
        /// </summary>
        [ConfigurationProperty("tlsCertificateThumbprint", IsRequired = false)]
        public string TlsCertificateThumbprint
        {
            get { return (string)this["tlsCertificateThumbprint"]; }
            set { this["tlsCertificateThumbprint"] = value; }
        }

        /// <summary>
        /// Obsolete certificate attributes are discarded so that old configuration files still
        /// load.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Attributes tlsCertificateName, tlsCertificatePin, tlsCertificateCleartextPin and requireStrongEncryption are attributes of version 10 and are now moved to self-signed certificates
            if (name == "tlsCertificateName" || name == "tlsCertificatePin" || name == "tlsCertificateCleartextPin" || name == "requireStrongEncryption")
            {
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        /// <summary>
        /// Used by the dispatcher collection as the element key; it defaults to the element name,
        /// which allows one entry per dispatcher type.
        /// </summary>
        protected internal virtual string GetKey()
        {
            return ConfigurationElementName;
        }
    }
}
