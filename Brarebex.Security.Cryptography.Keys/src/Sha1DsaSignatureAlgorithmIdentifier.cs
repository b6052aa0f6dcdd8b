/*
 * Identifies the DSA-with-SHA-1 signature algorithm. The default constructor builds it from the
 * Sha1Dsa object identifier alone, and the class reports SHA-1 through its hash instance, hash
 * name and integrity-check members.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class Sha1DsaSignatureAlgorithmIdentifier : HashAlgorithmIdentifier
    {
        public Sha1DsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha1Dsa)
        {
        }

        public Sha1DsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }

        /// <summary>
        /// Returns a new SHA-1 instance on each call.
        /// </summary>
        public override HashAlgorithm GetHashAlgorithm() => SHA1.Create();

        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA1;
        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha1;
    }
}
