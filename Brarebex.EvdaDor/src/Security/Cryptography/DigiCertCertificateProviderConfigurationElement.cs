using System;
using System.ComponentModel;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Configuration element to store settings for the digicert certificate provider.
    /// </summary>
    public sealed class DigiCertCertificateProviderConfigurationElement : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// ConfigurationElementType to be used in xml.
        /// </summary>
        public const string ElementName = "digiCert";

        /// <summary>
        /// See <see cref="CertificateProviderConfigurationElement.ConfigurationElementName"/>.
        /// </summary>
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// See <see cref="CertificateProviderConfigurationElement.Key"/>.
        /// </summary>
        public override string Key => Name;

        /// <summary>
        /// Which kind of keys this provider can provide.
        /// </summary>
        public override KeyType KeyType => KeyType.X509Certificate;

        /// <summary>
        /// Id of the secret holding the api key.
        /// </summary>
        [ConfigurationProperty("apiKeySecretId")]
        public int ApiKeySecretId
        {
            // The API key is held elsewhere under this id; the plain ApiKey below is kept only to
            // move older settings across.
            get => (int)this["apiKeySecretId"];
            set => this["apiKeySecretId"] = value;
        }

        /// <summary>
        /// The api key for the digicert api.
        /// </summary>
        [ConfigurationProperty("apiKey")]
        [TypeConverter(typeof(DpapiProtectedStringConverter))]
        [Obsolete("Obsoleted in 14. This property is only present for migration purposes")]
        public string ApiKey
        {
            // Kept only for migration; it is still DPAPI protected but new settings use
            // ApiKeySecretId.
            get => (string)this["apiKey"];
            set => this["apiKey"] = value;
        }

        /// <summary>
        /// Which product to use from digicert. (eg "client_premium").
        /// </summary>
        [ConfigurationProperty("productId")]
        public string ProductId
        {
            get => (string)this["productId"];
            set => this["productId"] = value;
        }

        /// <summary>
        /// Which DigiCert organization to use.
        /// </summary>
        [ConfigurationProperty("organizationId")]
        public int OrganizationId
        {
            // Stored as given; an unset value reads back as zero rather than failing.
            get => (int)this["organizationId"];
            set => this["organizationId"] = value;
        }

        /// <summary>
        /// Local Gateway role is supported of DigiCert
        /// </summary>
        public override bool IsSupportedOnGatewayRole => true;

        /// <summary>
        /// How many years is the requested certificate valid.
        /// </summary>
        [ConfigurationProperty("years", DefaultValue = 1)]
        public int Years
        {
            // The value is stored as given with no range check; an unset entry yields one year.
            get => (int)this["years"];
            set => this["years"] = value;
        }
    }
}
