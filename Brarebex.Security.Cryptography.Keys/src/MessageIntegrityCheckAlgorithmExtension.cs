/*
 * Extension methods on MessageIntegrityCheckAlgorithm that turn one enum value into its equivalent
 * in other layers: a dotted OID, a shared ASN.1 algorithm identifier, or a .NET HashAlgorithmName.
 * They also give a default for an unset value and a preference order for sorting. Each conversion
 * handles MD5, Sha1, Sha256, Sha384 and Sha512 and throws NotSupportedException for any other
 * value. Sha224 therefore gets a sort key but cannot be converted by these methods.
 */
using System;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys {
    public static class MessageIntegrityCheckAlgorithmExtension {
        /// <summary>
        /// An unset (null) algorithm falls back to Sha256.
        /// </summary>
        public static MessageIntegrityCheckAlgorithm OrDefault(this MessageIntegrityCheckAlgorithm? instance) {
            return instance ?? MessageIntegrityCheckAlgorithm.Sha256;
        }

        /// <summary>
        /// Lower keys mean stronger hashes, so an ascending sort lists the preferred algorithm
        /// first. For example, {Sha1 (5), Sha512 (1), MD5 (6)} sorts to Sha512, Sha1, MD5. Any
        /// unlisted value gets int.MaxValue and always sorts last.
        /// </summary>
        public static int GetSortKey(this MessageIntegrityCheckAlgorithm algorithm) {
            switch (algorithm) {
                case MessageIntegrityCheckAlgorithm.Sha512:
                    return 1;

                case MessageIntegrityCheckAlgorithm.Sha384:
                    return 2;

                case MessageIntegrityCheckAlgorithm.Sha256:
                    return 3;

                case MessageIntegrityCheckAlgorithm.Sha224:
                    return 4;

                case MessageIntegrityCheckAlgorithm.Sha1:
                    return 5;

                case MessageIntegrityCheckAlgorithm.MD5:
                    return 6;

                default:
                    return int.MaxValue;
            }
        }

        /// <summary>
        /// Looks up the dotted OID string by algorithm name through CryptoConfig, then wraps it in
        /// an OidSlim.
        /// </summary>
        public static OidSlim ToOidSlim(this MessageIntegrityCheckAlgorithm algorithm) {
            string oid;

            switch (algorithm) {
                case MessageIntegrityCheckAlgorithm.MD5:
                    oid = CryptoConfig.MapNameToOID("MD5");
                    break;

                case MessageIntegrityCheckAlgorithm.Sha1:
                    oid = CryptoConfig.MapNameToOID("SHA1");
                    break;

                case MessageIntegrityCheckAlgorithm.Sha256:
                    oid = CryptoConfig.MapNameToOID("SHA256");
                    break;

                case MessageIntegrityCheckAlgorithm.Sha384:
                    oid = CryptoConfig.MapNameToOID("SHA384");
                    break;

                case MessageIntegrityCheckAlgorithm.Sha512:
                    oid = CryptoConfig.MapNameToOID("SHA512");
                    break;

                default:
                    throw new NotSupportedException(string.Format("MessageIntegrityCheckAlgorithm '{0}' is not supported.", algorithm));
            }

            // CryptoConfig can return null when it does not know a name, so a failed lookup
            // becomes an InvalidOperationException here instead of an invalid OidSlim.
            if (string.IsNullOrEmpty(oid))
                throw new InvalidOperationException(string.Format("OId for algorithm '{0}' not found.", algorithm));

            return new OidSlim(oid);
        }

        /// <summary>
        /// Returns the shared Default instance of each identifier class, so every caller receives
        /// the same object. For MD5 this is the form without a NULL details value.
        /// </summary>
        public static RsaHashAlgorithmIdentifier ToAsn1AlgorithmIdentifier(this MessageIntegrityCheckAlgorithm algorithm) {

            switch (algorithm) {
                case MessageIntegrityCheckAlgorithm.MD5:
                    return Md5HashAlgorithmIdentifier.Default;

                case MessageIntegrityCheckAlgorithm.Sha1:
                    return Sha1HashAlgorithmIdentifier.Default;

                case MessageIntegrityCheckAlgorithm.Sha256:
                    return Sha256HashAlgorithmIdentifier.Default;

                case MessageIntegrityCheckAlgorithm.Sha384:
                    return Sha384HashAlgorithmIdentifier.Default;

                case MessageIntegrityCheckAlgorithm.Sha512:
                    return Sha512HashAlgorithmIdentifier.Default;

                default:
                    throw new NotSupportedException(string.Format("MessageIntegrityCheckAlgorithm '{0}' is not supported.", algorithm));
            }
        }

        /// <summary>
        /// Maps directly to the HashAlgorithmName constants. This is the value the .NET signing and
        /// hashing APIs expect.
        /// </summary>
        public static HashAlgorithmName ToHashAlgorithmName(this MessageIntegrityCheckAlgorithm algorithm) {

            switch (algorithm) {
                case MessageIntegrityCheckAlgorithm.MD5:
                    return HashAlgorithmName.MD5;

                case MessageIntegrityCheckAlgorithm.Sha1:
                    return HashAlgorithmName.SHA1;

                case MessageIntegrityCheckAlgorithm.Sha256:
                    return HashAlgorithmName.SHA256;

                case MessageIntegrityCheckAlgorithm.Sha384:
                    return HashAlgorithmName.SHA384;

                case MessageIntegrityCheckAlgorithm.Sha512:
                    return HashAlgorithmName.SHA512;

                default:
                    throw new NotSupportedException(string.Format("MessageIntegrityCheckAlgorithm '{0}' is not supported.", algorithm));
            }
        }
    }
}
