using System.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Provides services for certificates used on email
    /// </summary>
    public abstract class EmailCertificateProviderConfigurationElement : CertificateProviderConfigurationElement
    {
        /// <summary>
        /// Gets or sets a value indicating whether the certificates should be
        /// automatically published to OpenKeys.
        /// </summary>
        [ConfigurationProperty("publishToOpenKeys", DefaultValue = false)]
        public bool PublishToOpenKeys
        {
            // The getter casts without a null check; the DefaultValue of false means an element
            // with no "publishToOpenKeys" attribute still reads as false.
            get
            {
                // The string key must match the ConfigurationProperty name above, or the indexer
                // throws on access.
                return (bool)this["publishToOpenKeys"];
            }
            set
            {
                this["publishToOpenKeys"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the names are left out of requested certificates.
        /// </summary>
        [ConfigurationProperty("omitNames", DefaultValue = false)]
        public bool OmitNames
        {
            get => (bool)this["omitNames"];
            set => this["omitNames"] = value;
        }

        /// <summary>
        /// Gets or sets the prefix of the pseudonym in requested certificates.
        /// </summary>
        [ConfigurationProperty("pseudoPrefix")]
        public string PseudoPrefix
        {
            get => (string)this["pseudoPrefix"];
            set => this["pseudoPrefix"] = value;
        }
    }
}
