using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Extensions
{
    public static class AsymmetricAlgorithmExtensions
    {
        /// <summary>
        /// Gets the algorithm identifier how the symmetric key can be encrypted when sending the content.
        /// </summary>
        public static Asn1AlgorithmIdentifier GetEncryptionAlgorithm(this X509Certificate2 certificate)
        {
            // The key is disposed when the method leaves, so only the returned identifier outlives
            // it.
            using (var key = certificate.GetRSAPublicKey())
            {
                // A certificate without an RSA key, or a key that reports no exchange algorithm,
                // fails here with NotSupportedException. Matching is case-insensitive.
                switch (key?.KeyExchangeAlgorithm?.ToLowerInvariant() ?? throw new NotSupportedException("The certificate does not have an RSA key."))
                {
                    case "rsa-pkcs1-keyex":
                        return RsaEncryptionIdentifier.Pkcs15;
                    case "rsa":
                        // We have no certificate which contains this key exchange algorithm,
                        // in the system certificate store there are certificates with other key exchange algorithms.
                        // The algorithm given back is so far a guess.
                        return RsaEncryptionIdentifier.Pkcs15;
                    // OAEP keys are mapped to OAEP with SHA-256.
                    case "rsa-oaep":
                        return RsaesOaepEncryptionIdentifier.OaepSha256;
                    // Any other exchange algorithm name throws instead of falling back to a
                    // default.
                    default:
                        throw new NotSupportedException("KeyExchangeAlgorithm " + key.KeyExchangeAlgorithm + " is not supported");
                }
            }
        }
    }
}
