/*
 * Identifies ECDSA with SHA-1 as an EcdsaSignatureAlgorithmIdentifier built from the Sha1Ecdsa
 * object identifier. It reports SHA-1 through its hash instance, hash name and integrity-check
 * members.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class Sha1EcdsaSignatureAlgorithmIdentifier : EcdsaSignatureAlgorithmIdentifier
    {
        public Sha1EcdsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha1Ecdsa)
        {
        }

        /// <summary>
        /// Parsing and identifier checks are left to the base constructor; this class adds only the
        /// SHA-1 mapping.
        /// </summary>
        public Sha1EcdsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }

        public override HashAlgorithm GetHashAlgorithm() => SHA1.Create();
        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA1;
        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha1;
    }
}
