using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents a generic certificate provider configuration.
    /// </summary>
    public abstract class CertificateProviderConfigurationElement : SerializableConfigurationElement
    {
        /// <summary>
        /// Id of the certificate provider configuration entry.
        /// </summary>
        [ConfigurationProperty("id")]
        public Guid Id
        {
            get => (Guid)this["id"];
            set => this["id"] = value;
        }

        /// <summary>
        /// Key type this certificate provider can produce.
        /// </summary>
        public abstract KeyType KeyType { get; }

        /// <summary>
        /// Key of this instance.
        /// </summary>
        public virtual string Key => Name;

        /// <summary>
        /// deserialize post processor.
        /// </summary>
        protected override void PostDeserialize()
        {
            // The base step runs first so that Id holds the loaded value before it is tested.
            base.PostDeserialize();

            // A missing or all-zero id is replaced right after loading, so every provider read
            // from configuration has a distinct id; the new id only lasts if the configuration is
            // saved afterwards.
            if (Id == Guid.Empty)
            {
                Id = Guid.NewGuid();
            }
        }

        /// <summary>
        /// The name of the provider
        /// </summary>
        [ConfigurationProperty("name", IsRequired = false, DefaultValue = "")]
        public string Name
        {
            // Defaults to an empty string; since Key falls back to Name, several unnamed providers
            // would share the same key.
            get => (string)this["name"];
            set => this["name"] = value;
        }

        /// <summary>
        /// Determines if the provider supports the Gateway role.
        /// </summary>
        public virtual bool IsSupportedOnGatewayRole => false;

        /// <summary>
        /// Determines if the provider is broken.
        /// </summary>
        [ConfigurationProperty("providerStatus", IsRequired = false, DefaultValue = ProviderStatus.Ok)]
        public ProviderStatus ProviderStatus
        {
            get => (ProviderStatus)this["providerStatus"];
            set => this["providerStatus"] = value;
        }
    }
}
