using System.Configuration;
using System.ComponentModel;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents a simple configuration that provides a certificate
    /// issued by GlobalSign NV-SA's Atlas server.
    /// </summary>
    public sealed class GlobalSignAtlasCertificateProviderConfigurationElement
        : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// Name used for configuration elements of this kind
        /// </summary>
        public const string ElementName = "globalSignAtlas";

        /// <summary>
        /// Name used for configuration elements of this kind
        /// </summary>
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// The IRN of this provider.
        /// </summary>
        public override string Key => Name;

        /// <summary>
        /// Type of the keys this certificate provider uses
        /// </summary>
        public override KeyType KeyType => KeyType.X509Certificate;

        /// <summary>
        /// The thumbprint of the mTLS client certificate to use for authentication.
        /// </summary>
        [ConfigurationProperty("mTlsCertificateThumbprint")]
        public string MTlsCertificateThumbprint
        {
            // Holds only the thumbprint; finding the certificate in a store happens elsewhere.
            get
            {
                return (string)this["mTlsCertificateThumbprint"];
            }

            set
            {
                this["mTlsCertificateThumbprint"] = value;
            }
        }

        /// <summary>
        /// Ths APIKey to use with this provider
        /// </summary>
        [ConfigurationProperty("apiKey")]
        public string ApiKey
        {
            // There is no protecting TypeConverter here, unlike the GlobalSign password, so the
            // value is read exactly as written in the file.
            get
            {
                return (string)this["apiKey"];
            }

            set
            {
                this["apiKey"] = value;
            }
        }

        /// <summary>
        /// The ID of the API Secret
        /// </summary>
        [ConfigurationProperty("apiSecretId")]
        public int ApiSecretId
        {
            // Casting to int assumes the configuration system supplies a value; with no
            // DefaultValue, an absent attribute yields int's default of 0.
            get
            {
                return (int)this["apiSecretId"];
            }

            set
            {
                this["apiSecretId"] = value;
            }
        }

        /// <summary>
        /// The number months the certificates are supposed to be valid
        /// </summary>
        [ConfigurationProperty("validityInMonth", DefaultValue = 1)]
        public int ValidityInMonth
        {
            // Counted in months with a default of 1, unlike the GlobalSign provider's
            // ValidityInYears.
            get
            {
                return (int)this["validityInMonth"];
            }

            set
            {
                this["validityInMonth"] = value;
            }
        }

        /// <summary>
        /// The value of the "Given Name" RDN attribute
        /// </summary>
        /// <remarks>
        /// If the property is <c>null</c>, the name is built using the
        /// configured locale for formatting.
        /// </remarks>
        [ConfigurationProperty("givenNameOverride", DefaultValue = null),
            TypeConverter(typeof(OverrideTypeConverter))]
        public Override GivenNameOverride
        {
            // OverrideTypeConverter turns the attribute text into an Override; an absent attribute
            // keeps the null default, which this property's remarks treat as "build from the
            // locale".
            get
            {
                return (Override)this["givenNameOverride"];
            }

            set
            {
                this["givenNameOverride"] = value;
            }
        }

        /// <summary>
        /// The value of the "Surname" RDN attribute
        /// </summary>
        /// <remarks>
        /// If the property is <c>null</c>, the name is built using the
        /// configured locale for formatting.
        /// </remarks>
        [ConfigurationProperty("surnameOverride", DefaultValue = null),
            TypeConverter(typeof(OverrideTypeConverter))]
        public Override SurnameOverride
        {
            get
            {
                return (Override)this["surnameOverride"];
            }

            set
            {
                this["surnameOverride"] = value;
            }
        }


        /// <summary>
        /// The value of the "Locality" RDN attribute
        /// </summary>
        [ConfigurationProperty("localityOverride"),
            TypeConverter(typeof(OverrideTypeConverter))]
        public Override LocalityOverride
        {
            // The overrides from here down declare no DefaultValue, so they also stay null when
            // the attribute is absent.
            get
            {
                return (Override)this["localityOverride"];
            }

            set
            {
                this["localityOverride"] = value;
            }
        }

        /// <summary>
        /// The value of the "Country" RDN attribute
        /// </summary>
        [ConfigurationProperty("countryOverride"),
            TypeConverter(typeof(OverrideTypeConverter))]
        public Override CountryOverride
        {
            get
            {
                return (Override)this["countryOverride"];
            }

            set
            {
                this["countryOverride"] = value;
            }
        }

        /// <summary>
        /// The value of the "Organization Unit" RDN attribute
        /// </summary>
        [ConfigurationProperty("organitzationalUnitOverride"),
           TypeConverter(typeof(OverrideTypeConverter))]
        public Override OrganitzationalUnitOverride
        {
            // The attribute name "organitzationalUnitOverride" is spelled as it is stored in
            // configuration; renaming it stops existing files from binding to it.
            get
            {
                return (Override)this["organitzationalUnitOverride"];
            }

            set
            {
                this["organitzationalUnitOverride"] = value;
            }
        }

        /// <summary>
        /// The value of the "Organization" RDN attribute
        /// </summary>
        [ConfigurationProperty("organizationOverride"),
           TypeConverter(typeof(OverrideTypeConverter))]
        public Override OrganizationOverride
        {
            get
            {
                return (Override)this["organizationOverride"];
            }

            set
            {
                this["organizationOverride"] = value;
            }
        }

        /// <summary>
        /// The value of the "State" RDN attribute
        /// </summary>
        [
            ConfigurationProperty("stateOverride"),
            TypeConverter(typeof(OverrideTypeConverter))
        ]
        public Override StateOverride
        {
            get
            {
                return (Override)this["stateOverride"];
            }

            set
            {
                this["stateOverride"] = value;
            }
        }

        /// <summary>
        /// Indicates whether the certificate provider may be used
        /// on EvdaDor Gateway instances
        /// </summary>
        public override bool IsSupportedOnGatewayRole => true;
    }
}
