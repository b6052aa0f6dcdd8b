using System.ComponentModel;
using System.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Configuration element to store settings for the SSL+ certificate provider.
    /// </summary>
    public sealed class SslPlusCertificateProviderConfigurationElement : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// ConfigurationElementType to be used in xml.
        /// </summary>
        public const string ElementName = "sslPlus";

        /// <inheritdoc />
        public override string ConfigurationElementName => ElementName;

        /// <inheritdoc />
        public override KeyType KeyType => KeyType.X509Certificate;

        /// <inheritdoc />
        public override bool IsSupportedOnGatewayRole => true;

        /// <summary>
        /// Id of the secret holding the api key.
        /// </summary>
        [ConfigurationProperty("apiKeySecretId")]
        public int ApiKeySecretId
        {
            get => (int)this["apiKeySecretId"];
            set => this["apiKeySecretId"] = value;
        }

        /// <summary>
        /// ID of the product to order.
        /// </summary>
        [ConfigurationProperty("productId")]
        public int ProductId
        {
            get => (int)this["productId"];
            set => this["productId"] = value;
        }

        /// <summary>
        /// Name of the product to order.
        /// </summary>
        [ConfigurationProperty("productName")]
        public string ProductName
        {
            get => (string)this["productName"];
            set => this["productName"] = value;
        }

        /// <summary>
        /// Name of the certificate authority of the product.
        /// </summary>
        [ConfigurationProperty("productCaName")]
        public string ProductCaName
        {
            get => (string)this["productCaName"];
            set => this["productCaName"] = value;
        }

        /// <summary>
        /// Length of the certificate validity in years.
        /// </summary>
        [ConfigurationProperty("years", DefaultValue = 1)]
        public int Years
        {
            get => (int)this["years"];
            set => this["years"] = value;
        }

        /// <summary>
        /// Department (OU) to use when requesting new certificates.
        /// </summary>
        [ConfigurationProperty("departmentOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override DepartmentOverride
        {
            get => (Override)this["departmentOverride"];
            set => this["departmentOverride"] = value;
        }

        /// <summary>
        /// Organization (O) to use when requesting new certificates.
        /// </summary>
        [ConfigurationProperty("organizationOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override OrganizationOverride
        {
            get => (Override)this["organizationOverride"];
            set => this["organizationOverride"] = value;
        }

        /// <summary>
        /// City (L) to use when requesting new certificates.
        /// </summary>
        [ConfigurationProperty("cityOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override CityOverride
        {
            get => (Override)this["cityOverride"];
            set => this["cityOverride"] = value;
        }

        /// <summary>
        /// State (S) to use when requesting new certificates.
        /// </summary>
        [ConfigurationProperty("stateOrProvinceOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override StateOrProvinceOverride
        {
            get => (Override)this["stateOrProvinceOverride"];
            set => this["stateOrProvinceOverride"] = value;
        }
    }
}
