using System;
using System.Configuration;
using System.Runtime.Serialization;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Base class for all Configuration Elements
    /// </summary>
    [Serializable]
    public abstract class ReceiveConnectorConfigurationElement : SerializableConfigurationElement
    {
        protected ReceiveConnectorConfigurationElement()
        {
        }

        /// <summary>
        /// Restores the element from its serialized configuration XML.
        /// </summary>
        protected ReceiveConnectorConfigurationElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [ConfigurationProperty("name")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// The collection key; subclasses override it, so Name alone need not be unique.
        /// </summary>
        public virtual string Key => Name;

        /// <summary>
        /// An empty name is replaced by DefaultName after loading, which is itself empty unless a
        /// subclass overrides it.
        /// </summary>
        protected override void PostDeserialize()
        {
            base.PostDeserialize();

            if (string.IsNullOrEmpty(Name))
            {
                Name = DefaultName;
            }
        }

        /// <summary>
        /// Empty here; subclasses supply their own default name.
        /// </summary>
        protected virtual string DefaultName => "";

        /// <summary>
        /// Swallowing these obsolete attributes lets old configuration files load instead of
        /// throwing on unknown attributes.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Attributes isEnabled, tlsCertificateName, tlsCertificatePin, clearTextClientCertificatePin and requireStrongEncryption are attributes of version 10 and are now moved to self-signed certificates
            if (name == "isEnabled" || name == "tlsCertificateName" || name == "tlsCertificatePin" || name == "clearTextClientCertificatePin" || name == "requireStrongEncryption")
            {
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        /// <summary>
        /// Defaults to None here, whereas dispatchers default to OptionalStartTls.
        /// </summary>
        [ConfigurationProperty("connectionSecurity", DefaultValue = NetworkConnectionSecurity.None, IsRequired = false)]
        public NetworkConnectionSecurity ConnectionSecurity
        {
            get { return (NetworkConnectionSecurity)this["connectionSecurity"]; }
            set { this["connectionSecurity"] = value; }
        }

        /// <summary>
        /// The thumbprint of the tls certificate that should be used
        /// </summary>
        [ConfigurationProperty("tlsCertificateThumbprint")]
        public string TlsCertificateThumbprint
        {
            get => (string) this["tlsCertificateThumbprint"];
            set => this["tlsCertificateThumbprint"] = value;
        }
    }
}
