/*
 * Describes the Ed25519 algorithm identifier as an ASN.1 SEQUENCE carrying the Ed25519 public-key
 * OID. Two shared instances cover the encoding with no parameters and the one with an explicit
 * NULL parameter, and the reader constructor decodes an existing identifier. The class reports a
 * hash name and SHA-512 as its integrity check, but it never supplies a HashAlgorithm object.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Ed25519AlgorithmIdentifier : HashAlgorithmIdentifier
    {
        public static Ed25519AlgorithmIdentifier Default { get; } = new Ed25519AlgorithmIdentifier();

        /// <summary>
        /// Unlike Default, this instance writes an ASN.1 NULL as the parameters element.
        /// </summary>
        public static Ed25519AlgorithmIdentifier DefaultWithParameter { get; } = new Ed25519AlgorithmIdentifier(Asn1Null.Default);

        private Ed25519AlgorithmIdentifier(Asn1Object details) : base(Oids.PublicKeys.Ed25519, details)
        {

        }

        private Ed25519AlgorithmIdentifier() : base(Oids.PublicKeys.Ed25519)
        {

        }

        public Ed25519AlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.IdentifierOnly) : base(reader, mode)
        {
        }

        protected Ed25519AlgorithmIdentifier(OidSlim oid) : base(oid)
        {
        }

        public override HashAlgorithm GetHashAlgorithm()
        {
            // Every call throws, so callers that need a digest object get NotSupportedException;
            // only the name and MessageIntegrityCheckAlgorithm describe the digest.
            throw new System.NotSupportedException();
        }

        public override HashAlgorithmName HashAlgorithmName => new HashAlgorithmName("ED25519");

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha512;
    }
}
