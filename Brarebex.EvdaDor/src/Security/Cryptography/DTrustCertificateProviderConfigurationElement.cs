using System.ComponentModel;
using System.Configuration;

using Brarebex.Configuration;
using Brarebex.EvdaDor.WebServices;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Configuration element for <see cref="DTrustCertificateProvider"/>.
    /// </summary>
    public sealed class DTrustCertificateProviderConfigurationElement : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// New configuration element name.
        /// </summary>
        public const string ElementName = "dTrust";

        /// <summary>
        /// See <see cref="CertificateProviderConfigurationElement.ConfigurationElementName"/>.
        /// </summary>
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// Which kind of keys this provider can provide.
        /// </summary>
        public override KeyType KeyType => KeyType.X509Certificate;

        /// <summary>
        /// The thumbprint of the signer certificate in the my store.
        /// </summary>
        [ConfigurationProperty("signerCertificateThumbprint")]
        public string OperatorCertificateThumbprint
        {
            // The property name differs from the stored attribute name; renaming the attribute
            // would stop existing settings from loading.
            get => (string)this["signerCertificateThumbprint"];
            set => this["signerCertificateThumbprint"] = value;
        }

        /// <summary>
        /// Supported for GW rights locally.
        /// </summary>
        public override bool IsSupportedOnGatewayRole => true;

        /// <summary>
        /// Template to use in Active Directory.
        /// </summary>
        [ConfigurationProperty("certificateTemplateName")]
        public string CertificateTemplateName
        {
            get => (string)this["certificateTemplateName"];
            set => this["certificateTemplateName"] = value;
        }

        /// <summary>
        /// Kind of the certificate template.
        /// </summary>
        [ConfigurationProperty("templateType")]
        public DTrustCertificateEnrollmentTemplateType TemplateType
        {
            get => (DTrustCertificateEnrollmentTemplateType)this["templateType"];
            set => this["templateType"] = value;
        }

        /// <summary>
        /// Overwrite value for the <see cref="CertificateRequestParameters.OuValue"/>
        /// </summary>
        [ConfigurationProperty("departmentOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override DepartmentOverride
        {
            // Each override is converted by OverrideTypeConverter, so the stored text must be in
            // the form that converter reads.
            get => (Override)this["departmentOverride"];
            set => this["departmentOverride"] = value;
        }

        /// <summary>
        /// Overwrite value for the <see cref="CertificateRequestParameters.OValue"/>
        /// </summary>
        [ConfigurationProperty("organizationOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override OrganizationOverride
        {
            get => (Override)this["organizationOverride"];
            set => this["organizationOverride"] = value;
        }

        /// <summary>
        /// Overwrite value for the <see cref="CertificateRequestParameters.CValue"/>
        /// </summary>
        [ConfigurationProperty("countryOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override CountryOverride
        {
            get => (Override)this["countryOverride"];
            set => this["countryOverride"] = value;
        }

        /// <summary>
        /// Overwrite value for the <see cref="CertificateRequestParameters.LValue"/>
        /// </summary>
        [ConfigurationProperty("cityOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override CityOverride
        {
            get => (Override)this["cityOverride"];
            set => this["cityOverride"] = value;
        }

        /// <summary>
        /// Overwrite value for the <see cref="CertificateRequestParameters.SValue"/>
        /// </summary>
        [ConfigurationProperty("stateOrProvinceOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override StateOrProvinceOverride
        {
            get => (Override)this["stateOrProvinceOverride"];
            set => this["stateOrProvinceOverride"] = value;
        }

        /// <inheritdoc />
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // The stored attribute operatorMailAddress is accepted and dropped, so older
            // configuration that still contains it loads instead of failing on an unknown
            // attribute.
            switch (name)
            {
                case "operatorMailAddress":
                    return true;

                default:
                    // Any other unknown attribute is handled by the base class as usual.
                    return base.OnDeserializeUnrecognizedAttribute(name, value);
            }
        }
    }
}
