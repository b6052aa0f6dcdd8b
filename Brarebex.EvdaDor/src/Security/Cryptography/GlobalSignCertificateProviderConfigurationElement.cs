using System;
using System.Configuration;
using System.ComponentModel;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents a simple configuration that provides a certificate
    /// issued by GlobalSign NV-SA.
    /// </summary>
    public sealed class GlobalSignCertificateProviderConfigurationElement
        : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// Name used for configuration elements of this kind
        /// </summary>
        public const string ElementName = "globalSign";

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
        /// The GlobalSign username to use with this provider
        /// </summary>
        [ConfigurationProperty("username")]
        public string Username
        {
            // The string keys in these accessors must match their ConfigurationProperty names
            // exactly.
            get
            {
                return (string)this["username"];
            }

            set
            {
                this["username"] = value;
            }
        }

        /// <summary>
        /// The GlobalSign product code to use with this provider
        /// </summary>
        [ConfigurationProperty("productCode")]
        public GlobalSignProductCode ProductCode
        {
            // With no DefaultValue, an absent attribute gives the enum's default value.
            get
            {
                return (GlobalSignProductCode)this["productCode"];
            }

            set
            {
                this["productCode"] = value;
            }
        }

        /// <summary>
        /// The number of years the certificates are supposed to be valid
        /// </summary>
        [ConfigurationProperty("validityInYears", DefaultValue = 1)]
        public int ValidityInYears
        {
            get
            {
                return (int)this["validityInYears"];
            }

            set
            {
                this["validityInYears"] = value;
            }
        }

        /// <summary>
        /// The ID of the profile to use, or null to use the default profile
        /// </summary>
        [ConfigurationProperty("profileId")]
        public string ProfileId
        {
            // A null value means the default profile is used.
            get
            {
                return (string)this["profileId"];
            }
            set
            {
                this["profileId"] = value;
            }
        }

        /// <summary>
        /// The GlobalSign password to use with this provider
        /// </summary>
        [ConfigurationProperty("password")]
        [TypeConverter(typeof(DpapiProtectedStringConverter))]
        public string Password
        {
            // DpapiProtectedStringConverter converts between the stored form and the plain text
            // this getter returns.
            get
            {
                return (string)this["password"];
            }

            set
            {
                this["password"] = value;
            }
        }

        /// <summary>
        /// Called when the XML document parser encounters unknown attributes
        /// </summary>
        /// <remarks>
        /// This method handles deserialization of the XML configuration written by
        /// EvdaDor versions 8.3 and earlier.
        /// </remarks>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Older configurations stored the password in clear text; assigning it through
            // Password means the next save writes it in the protected form.
            if (name == "cleartextPassword")
            {
                Password = value;
                return true;
            }
            if (name == "product")
            {
                // The legacy product names are compared ignoring case.
                if ("EPKIPSPersonal".Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    ProductCode = GlobalSignProductCode.Personal;
                }
                else if ("EPKIPSDept".Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    ProductCode = GlobalSignProductCode.Department;
                }
                // An unknown "product" value is still consumed, so it raises no error and
                // ProductCode keeps whatever value it had.
                return true;
            }

            // Any other unknown attribute falls through to the base handling, which normally
            // rejects it.
            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        /// <summary>
        /// Indicates whether the certificate provider may be used
        /// on EvdaDor Gateway instances
        /// </summary>
        public override bool IsSupportedOnGatewayRole => true;
    }
}
