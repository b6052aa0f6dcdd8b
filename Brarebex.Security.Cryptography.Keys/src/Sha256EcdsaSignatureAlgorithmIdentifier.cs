/*
 * Identifies ECDSA with SHA-256 as an EcdsaSignatureAlgorithmIdentifier built from the Sha256Ecdsa
 * object identifier. It reports SHA-256 through its hash instance, hash name and integrity-check
 * members, and it exposes one shared default instance.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class Sha256EcdsaSignatureAlgorithmIdentifier : EcdsaSignatureAlgorithmIdentifier
    {
        public Sha256EcdsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha256Ecdsa)
        {
        }

        public Sha256EcdsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }

        public override HashAlgorithm GetHashAlgorithm() => SHA256.Create();
        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA256;
        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha256;
        /// <summary>
        /// Shared instance built by the default constructor, so it carries only the Sha256Ecdsa
        /// object identifier and needs no separate construction by callers.
        /// </summary>
        public static readonly Sha256EcdsaSignatureAlgorithmIdentifier Default = new Sha256EcdsaSignatureAlgorithmIdentifier();
    }
}
