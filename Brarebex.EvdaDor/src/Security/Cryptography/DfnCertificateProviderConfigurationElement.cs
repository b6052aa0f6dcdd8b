using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Configuration element for <see cref="DfnCertificateProvider"/>
    /// </summary>
    public class DfnCertificateProviderConfigurationElement : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// The name of the dfn provider
        /// </summary>
        public const string ElementName = "dfn";

        /// <summary>
        /// The name of the dfn provider
        /// </summary>
        public override string ConfigurationElementName
        {
            // This string names the provider's element in configuration, so changing it breaks
            // reading of existing settings stored under the old name.
            get { return ElementName; }
        }

        /// <summary>
        /// Type of the key
        /// </summary>
        public override KeyType KeyType
        {
            // Certificates from this provider are always treated as X.509, and that is fixed by
            // the type rather than configurable.
            get { return KeyType.X509Certificate; }
        }

        /// <summary>
        /// The thumbprint of the operator certificate.
        /// </summary>
        [ConfigurationProperty("operatorCertificateThumbprint")]
        public string OperatorCertificateThumbprint
        {
            get { return (string)base["operatorCertificateThumbprint"]; }
            set { base["operatorCertificateThumbprint"] = value; }
        }

        /// <summary>
        /// The name of the CA
        /// </summary>
        [ConfigurationProperty("caName")]
        public string CaName
        {
            get { return (string)base["caName"]; }
            set { base["caName"] = value; }
        }

        /// <summary>
        /// The id of the registration authority to use for requesting the certificates
        /// </summary>
        [ConfigurationProperty("registrationAuthorityId")]
        public int RegistrationAuthorityId
        {
            // This is a value type, so an absent attribute reads as the property's default rather
            // than null.
            get { return (int)base["registrationAuthorityId"]; }
            set { base["registrationAuthorityId"] = value; }
        }

        /// <summary>
        /// What kind of certificate to request
        /// </summary>
        [ConfigurationProperty("certificateRole")]
        public string CertificateRole
        {
            get { return (string)base["certificateRole"]; }
            set { base["certificateRole"] = value; }
        }

        /// <summary>
        /// Sets the password for certificate revocation requests
        /// </summary>
        public string RevocationPassword
        {
            // The password is write-only, and only its SHA-1 hash is kept, so the plain text can
            // never be read back from configuration.
            set
            {
                // A null password clears the stored hash instead of hashing, which leaves no
                // revocation authorization configured.
                if (value == null)
                {
                    RevocationPasswordHash = null;
                    return;
                }

                // The UTF-8 bytes of the password are hashed, so any check must encode the
                // candidate the same way to get a matching 20-byte hash.
                using (SHA1 hash = SHA1.Create())
                {
                    RevocationPasswordHash = hash.ComputeHash(Encoding.UTF8.GetBytes(value));
                }
            }
        }

        /// <summary>
        /// The hash required to authorize the creation of certificate revocation requests
        /// </summary>
        [ConfigurationProperty("revocationPasswordHash")]
        [TypeConverter(typeof(DpapiProtectedByteArrayConverter))]
        public byte[] RevocationPasswordHash
        {
            // The hash is stored through the DPAPI converter, so a saved value can only be read
            // back where that protection can be undone.
            get { return (byte[])base["revocationPasswordHash"]; }
            set { base["revocationPasswordHash"] = value; }
        }

        /// <summary>
        /// Should the certificate be published to the DFN directory
        /// </summary>
        [ConfigurationProperty("publishToDfnDirectory")]
        public bool PublishToDfnDirectory
        {
            // Like the other flags, this reads as false when the attribute is absent.
            get { return (bool)base["publishToDfnDirectory"]; }
            set { base["publishToDfnDirectory"] = value; }
        }

        /// <summary>
        /// The overriden department name
        /// </summary>
        [ConfigurationProperty("departmentOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override DepartmentOverride
        {
            // Each override is parsed and written by the override converter, so the stored text
            // must keep the form that converter expects.
            get { return (Override)base["departmentOverride"]; }
            set { base["departmentOverride"] = value; }
        }

        /// <summary>
        /// The overriden organization name
        /// </summary>
        [ConfigurationProperty("organizationOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override OrganizationOverride
        {
            get { return (Override)base["organizationOverride"]; }
            set { base["organizationOverride"] = value; }
        }

        /// <summary>
        /// The overriden city
        /// </summary>
        [ConfigurationProperty("cityOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override CityOverride
        {
            get { return (Override)base["cityOverride"]; }
            set { base["cityOverride"] = value; }
        }

        /// <summary>
        /// The overriden state
        /// </summary>
        [ConfigurationProperty("stateOrProvinceOverride")]
        [TypeConverter(typeof(OverrideTypeConverter))]
        public Override StateOrProvinceOverride
        {
            get { return (Override)base["stateOrProvinceOverride"]; }
            set { base["stateOrProvinceOverride"] = value; }
        }

        /// <summary>
        /// Indicates whether the provider is supported on the gateway role.
        /// </summary>
        public override bool IsSupportedOnGatewayRole => true;
    }
}
