using System.ComponentModel;
using System.Configuration;


namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// The certificate subject can be adjusted through overrides, and the product type chooses
    /// which certificate product is requested from the authority.
    /// </summary>
    public sealed class SwissSignCertificateProviderConfigurationElement : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// Die Identifikation des Elementes.
        /// </summary>
        public const string ElementName = "swissSign";

        /// <summary>
        /// Die Identifikation des Elementes.
        /// </summary>
        public override string ConfigurationElementName => ElementName;

        /// <inheritdoc />
        public override string Key => Name;

        /// <summary>
        /// Get the key type that is generated.
        /// </summary>
        public override KeyType KeyType => KeyType.X509Certificate;

        /// <summary>
        /// The SHA1-Thumbprint of the certificate of the operator certificate.
        /// </summary>
        [ConfigurationProperty("signerCertificateThumbprint")]
        public string OperatorCertificateThumbprint
        {
            // The attribute is named signerCertificateThumbprint while the property is
            // OperatorCertificateThumbprint; the XML name must stay as is so existing
            // configuration files still load.
            get => (string)this["signerCertificateThumbprint"];
            set => this["signerCertificateThumbprint"] = value;
        }

        /// <summary>
        /// The account id which should be used for signing. 
        /// </summary>
        [ConfigurationProperty("accountId")]
        public string Account
        {
            // The attribute name accountId differs from the property name Account, so
            // configuration files must use accountId.
            get => (string)this["accountId"];
            set => this["accountId"] = value;
        }

        /// <summary>
        /// The product id. You get the id by your SwissSign contact.
        /// </summary>
        [ConfigurationProperty("product")]
        public string Product
        {
            get => (string)base["product"];
            set => base["product"] = value;
        }

        /// <inheritdoc />
        public override bool IsSupportedOnGatewayRole => true;

        /// <summary>
        /// When the attribute is absent the product type falls back to Gold.
        /// </summary>
        [ConfigurationProperty("productType", DefaultValue = SwissSignProductType.Gold)]
        public SwissSignProductType ProductType
        {
            get => (SwissSignProductType)this["productType"];
            set => this["productType"] = value;
        }

        /// <summary>
        /// An override for the organization of the certificate.
        /// </summary>
        [ConfigurationProperty("organizationOverride", DefaultValue = null)]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override OrganizationOverride
        {
            // The string in the configuration is turned into an Override by OverrideTypeConverter;
            // with no attribute the default is null, so callers must handle a missing override.
            get => (Override)this["organizationOverride"];
            set => this["organizationOverride"] = value;
        }

        /// <summary>
        /// An override for the country of the certificate.
        /// </summary>
        [ConfigurationProperty("countryOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override CountryOverride
        {
            // This converts through the same converter as the organization override but declares
            // no default, so an absent value depends on the converter and the configuration
            // system.
            get => (Override)this["countryOverride"];
            set => this["countryOverride"] = value;
        }

        /// <summary>
        /// Shows whether the legacy API end point should be used (true) or the new REST API (false).
        /// </summary>
        [ConfigurationProperty("useLegacyUrl", DefaultValue = true)]
        public bool UseLegacyUrl
        {
            // When the attribute is absent, the default of true selects the legacy end point
            // rather than the REST API.
            get => (bool)this["useLegacyUrl"];
            set => this["useLegacyUrl"] = value;
        }

        /// <summary>
        /// Validity is counted in whole years and defaults to 1 when not configured.
        /// </summary>
        [ConfigurationProperty("validityInYears", DefaultValue = 1)]
        public int ValidityInYears
        {
            get => (int)this["validityInYears"];
            set => this["validityInYears"] = value;
        }
    }
}
