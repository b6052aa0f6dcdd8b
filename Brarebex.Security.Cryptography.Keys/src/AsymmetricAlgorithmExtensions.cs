/*
 * Maps the key-exchange algorithm name of a certificate's public key to the matching ASN.1
 * encryption algorithm identifier.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.Keys
{
    public static class AsymmetricAlgorithmExtensions
    {
        public static Asn1AlgorithmIdentifier GetEncryptionAlgorithm(this X509Certificate2 certificate)
        {
            var key = certificate.PublicKey;

            // The name is lowercased for comparison. A null name reaches the default branch and
            // throws NotSupportedException.
            switch (key.Key.KeyExchangeAlgorithm?.ToLowerInvariant())
            {
                // Both of these names select RSA PKCS#1 v1.5 encryption.
                case "rsa-pkcs1-keyex":
                case "rsa":
                    {
                        return RsaEncryptionIdentifier.Pkcs15;
                    }
                case "rsa-oaep":
                    {
                        return RsaesOaepEncryptionIdentifier.OaepSha1;
                    }
                default:
                    throw new NotSupportedException("KeyExchangeAlgorithm " + key.Key.KeyExchangeAlgorithm + " is not supported");
            }

        }
    }
}
