/*
 * Maps a SignatureAlgorithm value to a .NET Oid for its hash algorithm.
 */
using System;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    public static class SignatureAlgorithmExtension
    {
        public static Oid ToOid(this SignatureAlgorithm algorithm)
        {
            // The SHA family and MD5 are looked up by name through CryptoConfig.MapNameToOID,
            // while MD2 and MD4 are given as literal dotted strings. Any other enum value throws
            // NotSupportedException before an Oid is built.
            string value = algorithm switch
            {
                SignatureAlgorithm.Sha1 => CryptoConfig.MapNameToOID("SHA1"),
                SignatureAlgorithm.Sha512 => CryptoConfig.MapNameToOID("SHA512"),
                SignatureAlgorithm.Sha256 => CryptoConfig.MapNameToOID("SHA256"),
                SignatureAlgorithm.Sha384 => CryptoConfig.MapNameToOID("SHA384"),
                SignatureAlgorithm.MD2 => "1.2.840.113549.2.2",
                SignatureAlgorithm.MD4 => "1.2.840.113549.2.4",
                SignatureAlgorithm.MD5 => CryptoConfig.MapNameToOID("MD5"),
                _ => throw new NotSupportedException($"EncryptionAlgorithm '{algorithm}' is not supported."),
            };

            return new Oid(value);
        }
    }
}
