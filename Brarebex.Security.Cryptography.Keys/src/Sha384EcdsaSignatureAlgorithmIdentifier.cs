/*
 * Describes the ECDSA-with-SHA-384 signature algorithm as an ASN.1 SEQUENCE identifier. The
 * parameterless constructor builds it from the Sha384Ecdsa OID, and the reader constructor parses
 * it from a stream. The three overrides tie it to SHA-384 for hashing, for the .NET hash name and
 * for the integrity-check setting.
 */
using System.IO;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public sealed class Sha384EcdsaSignatureAlgorithmIdentifier : EcdsaSignatureAlgorithmIdentifier
    {
        public Sha384EcdsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha384Ecdsa)
        { }

        public Sha384EcdsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, mode)
        { }

        /// <summary>
        /// Returns a new SHA384 instance on each call, and the caller is responsible for disposing
        /// it.
        /// </summary>
        public override HashAlgorithm GetHashAlgorithm() => SHA384.Create();

        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA384;

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha384;
    }
}
