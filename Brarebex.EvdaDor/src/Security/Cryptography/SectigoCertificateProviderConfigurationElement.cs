using System;
using System.Configuration;

using Brarebex.EvdaDor.Cryptography.Sectigo;
using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Encapsulates the configuration necessary for a certificate provider using Sectigo as a CA.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class SectigoCertificateProviderConfigurationElement : EmailCertificateProviderConfigurationElement, IEquatable<SectigoCertificateProviderConfigurationElement>
    {
        /// <summary>
        /// The name of the configuration element.
        /// </summary>
        public const string ElementName = "sectigo";

        /// <inheritdoc/>
        public override bool IsSupportedOnGatewayRole => true;

        /// <inheritdoc/>
        public override string ConfigurationElementName => ElementName;

        /// <inheritdoc/>
        public override KeyType KeyType => KeyType.X509Certificate;

        /// <summary>
        /// The Sectigo username.
        /// </summary>
        [ConfigurationProperty("username")]
        public string Username
        {
            get => (string)base["username"];
            set => base["username"] = value;
        }

        /// <summary>
        /// The Id of the secret which contains the password of the Sectigo account.
        /// </summary>
        [ConfigurationProperty("secretId")]
        public int? SecretId
        {
            // A missing attribute without a DefaultValue gives null here, which the nullable cast
            // keeps as "no secret configured" rather than failing.
            get => (int?)base["secretId"];
            set => base["secretId"] = value;
        }

        /// <summary>
        /// The customer URI of the Sectigo account.
        /// </summary>
        [ConfigurationProperty("customerUri")]
        public string CustomerUri
        {
            get => (string)base["customerUri"];
            set => base["customerUri"] = value;
        }

        /// <summary>
        /// The Sectigo profile Id.
        /// </summary>
        [ConfigurationProperty("sectigoProfileId")]
        public int SectigoProfileId
        {
            // This cast relies on the configuration system supplying a default for an int property
            // when the attribute is absent, so an unset profile reads as that default rather than
            // null.
            get => (int)base["sectigoProfileId"];
            set => base["sectigoProfileId"] = value;
        }

        /// <summary>
        /// The Sectigo profile name.
        /// </summary>
        [ConfigurationProperty("sectigoProfileName")]
        public string SectigoProfileName
        {
            get => (string)base["sectigoProfileName"];
            set => base["sectigoProfileName"] = value;
        }

        /// <summary>
        /// The Sectigo organization Id.
        /// </summary>
        [ConfigurationProperty("sectigoOrganizationId")]
        public int SectigoOrganizationId
        {
            get => (int)base["sectigoOrganizationId"];
            set => base["sectigoOrganizationId"] = value;
        }

        /// <summary>
        /// The Sectigo organization name.
        /// </summary>
        [ConfigurationProperty("sectigoOrganizationName")]
        public string SectigoOrganizationName
        {
            get => (string)base["sectigoOrganizationName"];
            set => base["sectigoOrganizationName"] = value;
        }

        /// <summary>
        /// The Sectigo key type.
        /// </summary>
        [ConfigurationProperty("sectigoKeyType")]
        public SectigoKeyType SectigoKeyType
        {
            get => (SectigoKeyType)base["sectigoKeyType"];
            set => base["sectigoKeyType"] = value;
        }

        /// <summary>
        /// The URL of the Sectigo service, if not the default one.
        /// </summary>
        [ConfigurationProperty("serviceUrlOverride")]
        public string ServiceUrlOverride
        {
            get => (string)base["serviceUrlOverride"];
            set => base["serviceUrlOverride"] = value;
        }

        /// <summary>
        /// Requested validity of the certificate in days.
        /// </summary>
        [ConfigurationProperty("validity")]
        public int Validity
        {
            get => (int)base["validity"];
            set => base["validity"] = value;
        }

        /// <inheritdoc />
        public bool Equals(SectigoCertificateProviderConfigurationElement other)
        {
            // Only the Sectigo-specific settings are compared; members inherited from the base
            // element take no part in equality.
            return other != null
                   && Username == other.Username
                   && SecretId == other.SecretId
                   && CustomerUri == other.CustomerUri
                   && SectigoProfileId == other.SectigoProfileId
                   && SectigoProfileName == other.SectigoProfileName
                   && SectigoOrganizationId == other.SectigoOrganizationId
                   && SectigoOrganizationName == other.SectigoOrganizationName
                   && SectigoKeyType == other.SectigoKeyType
                   && Validity == other.Validity;
        }

        /// <summary>
        /// The hash mixes the same fields as Equals except SectigoKeyType, so two elements
        /// differing only in key type collide but still compare unequal, which keeps the
        /// Equals/GetHashCode contract.
        /// </summary>
        public override int GetHashCode()
        {
            // Unchecked lets the multiply-and-add chain wrap on overflow instead of throwing when
            // the build checks arithmetic. With 17 * 23 = 391 as the seed, each step multiplies
            // the running value by 23 and adds the next field, null strings counting as 0.
            return unchecked(
                (((((((((17 * 23)
                        + (Username?.GetHashCode() ?? 0)) * 23
                    + SecretId.GetHashCode()) * 23
                    + (CustomerUri?.GetHashCode() ?? 0)) * 23
                    + SectigoProfileId) * 23
                    + (SectigoProfileName?.GetHashCode() ?? 0)) * 23
                    + SectigoOrganizationId) * 23
                    + (SectigoOrganizationName?.GetHashCode() ?? 0)) * 23
                    + Validity));
        }
    }
}
