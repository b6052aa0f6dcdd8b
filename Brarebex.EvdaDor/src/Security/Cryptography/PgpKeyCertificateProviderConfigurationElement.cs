using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Represents a simple configuration that creates and provides a
    /// PGP key.
    /// </summary>
    public sealed class PgpKeyCertificateProviderConfigurationElement
        : EmailCertificateProviderConfigurationElement
    {
        /// <summary>
        /// Name used for configuration elements of this kind
        /// </summary>
        public const string ElementName = "pgpKeyProvider";

        /// <summary>
        /// Name used for configuration elements of this kind
        /// </summary>
        public override string ConfigurationElementName => ElementName;

        /// <summary>
        /// Key algorithm to use when creating the keys
        /// </summary>
        [ConfigurationProperty("keyAlgorithm")]
        public PgpKeyCreationAlgorithm KeyAlgorithm
        {
            // With no DefaultValue, an absent attribute yields the enum's default value.
            get
            {
                return (PgpKeyCreationAlgorithm)this["keyAlgorithm"];
            }

            set
            {
                this["keyAlgorithm"] = value;
            }
        }

        /// <summary>
        /// Size of the keys to create in bits
        /// </summary>
        /// <remarks>
        /// ElGamal assumes 4096 bits for a satisfactory security level.
        /// </remarks>
        [ConfigurationProperty("signatureKeySize")]
        public int SignatureKeySize
        {
            // The value is not range-checked here; a missing attribute reads as 0.
            get
            {
                return (int)this["signatureKeySize"];
            }

            set
            {
                this["signatureKeySize"] = value;
            }
        }

        /// <summary>
        /// Size of the keys to create in bits
        /// </summary>
        /// <remarks>
        /// ElGamal assumes 4096 bits for a satisfactory security level.
        /// </remarks>
        [ConfigurationProperty("encryptionKeySize")]
        public int EncryptionKeySize
        {
            // The value is stored separately from SignatureKeySize, so the two key sizes can
            // differ.
            get
            {
                return (int)this["encryptionKeySize"];
            }

            set
            {
                this["encryptionKeySize"] = value;
            }
        }

        /// <summary>
        /// Validity of the created key.
        /// </summary>
        [ConfigurationProperty("keyValidity", DefaultValue = PgpKeyValidity.Infinite)]
        public PgpKeyValidity KeyValidity
        {
            // A missing attribute means the created keys never expire.
            get
            {
                return (PgpKeyValidity)this["keyValidity"];
            }

            set
            {
                this["keyValidity"] = value;
            }
        }

        /// <summary>
        /// Fingerprint of the signing key to use.
        /// </summary>
        [ConfigurationProperty("signingKeyFingerprint")]
        public string SigningKeyFingerprint
        {
            // Only the fingerprint is held; finding the signing key happens elsewhere.
            get
            {
                return (string)this["signingKeyFingerprint"];
            }

            set
            {
                this["signingKeyFingerprint"] = value;
            }
        }

        /// <summary>
        /// Type of the keys this certificate provider uses
        /// </summary>
        public override KeyType KeyType => KeyType.PgpKey;
    }
}
