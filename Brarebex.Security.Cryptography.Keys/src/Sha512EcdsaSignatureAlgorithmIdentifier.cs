/*
 * Describes the ECDSA-with-SHA-512 signature algorithm as an ASN.1 SEQUENCE identifier. It is
 * built from the Sha512Ecdsa OID or parsed from a stream by the base class. The three overrides
 * tie it to SHA-512 for hashing, for the .NET hash name and for the integrity-check setting.
 */
using System.IO;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public sealed class Sha512EcdsaSignatureAlgorithmIdentifier : EcdsaSignatureAlgorithmIdentifier
    {
        public Sha512EcdsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha512Ecdsa)
        { }

        public Sha512EcdsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, mode)
        { }

        /// <summary>
        /// Returns a new SHA512 instance on each call, and the caller owns and disposes it.
        /// </summary>
        public override HashAlgorithm GetHashAlgorithm() => SHA512.Create();

        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA512;

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha512;
    }
}
