/*
 * Identifies DSA signatures with SHA-512 as an ASN.1 SEQUENCE. Unlike the ECDSA and RSA variants,
 * it derives directly from HashAlgorithmIdentifier. It is built from the Sha512Dsa OID or parsed
 * from a stream, and its overrides bind it to SHA-512.
 */
using System.IO;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public sealed class Sha512DsaSignatureAlgorithmIdentifier : HashAlgorithmIdentifier
    {
        public Sha512DsaSignatureAlgorithmIdentifier() : base(Oids.Algorithms.Sha512Dsa)
        { }

        public Sha512DsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, mode)
        { }

        /// <summary>
        /// Creates a new SHA512 instance per call, and the caller disposes it.
        /// </summary>
        public override HashAlgorithm GetHashAlgorithm() => SHA512.Create();

        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA512;

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha512;
    }
}
