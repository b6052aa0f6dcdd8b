using System.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Encapsulates the configuration for a certificate provider using a Windows domain certificate authority.
    /// </summary>
    public sealed class WindowsCAProviderConfigurationElement : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// The unique name of the configuration element.
        /// </summary>
        public const string ElementName = "windowsCAProvider";

        /// <inheritdoc />
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// The certificate template's name which should be used for generating new certificates.
        /// </summary>
        [ConfigurationProperty("templateName")]
        public string TemplateName
        {
            // None of these attributes declares a default, so an absent string reads as null, and
            // every override is optional.
            get => (string)this["templateName"];
            set => this["templateName"] = value;
        }

        /// <summary>
        /// Overrides the country information from the certificates.
        /// </summary>
        [ConfigurationProperty("countryOverride")]
        public string CountryOverride
        {
            get => (string)this["countryOverride"];
            set => this["countryOverride"] = value;
        }

        /// <summary>
        /// Overrides the department information from the certificates.
        /// </summary>
        [ConfigurationProperty("departmentOverride")]
        public string DepartmentOverride
        {
            get => (string)this["departmentOverride"];
            set => this["departmentOverride"] = value;
        }

        /// <summary>
        /// Overrides the organization information from the certificates.
        /// </summary>
        [ConfigurationProperty("organizationOverride")]
        public string OrganizationOverride
        {
            get => (string)this["organizationOverride"];
            set => this["organizationOverride"] = value;
        }

        /// <summary>
        /// Overrides the city information from the certificates.
        /// </summary>
        [ConfigurationProperty("cityOverride")]
        public string CityOverride
        {
            get => (string)this["cityOverride"];
            set => this["cityOverride"] = value;
        }

        /// <summary>
        /// The key size of generated certificates in bits.
        /// </summary>
        [ConfigurationProperty("keySize")]
        public int KeySize
        {
            // Without a keySize attribute this reads as the int default supplied by the
            // configuration system, not a chosen key length.
            get => (int)this["keySize"];
            set => this["keySize"] = value;
        }

        /// <summary>
        /// The DNS host name of the certificate authority.
        /// </summary>
        [ConfigurationProperty("dnsHostName")]
        public string DnsHostName
        {
            get => (string)this["dnsHostName"];
            set => this["dnsHostName"] = value;
        }

        /// <summary>
        /// The name of the certificate authority.
        /// </summary>
        [ConfigurationProperty("certificateAuthority")]
        public string CertificateAuthority
        {
            get => (string)this["certificateAuthority"];
            set => this["certificateAuthority"] = value;
        }

        /// <inheritdoc />
        public override KeyType KeyType => KeyType.X509Certificate;

        /// <inheritdoc />
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // An attribute named countryName is not declared on this element; it is mapped onto
            // CountryOverride so configuration files that use that name still load instead of
            // failing on an unknown attribute.
            if (name == "countryName")
            {
                CountryOverride = value;
                // Returning true marks the attribute as handled, which stops the configuration
                // system from raising an error for it.
                return true;
            }

            // Every other unknown attribute goes to the base handling, which decides whether it is
            // accepted or rejected.
            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
