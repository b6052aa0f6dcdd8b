/*
 * Identifies the DSA-with-SHA-384 signature algorithm. The default constructor builds it from the
 * Sha384Dsa object identifier alone, and the class reports SHA-384 through its hash instance, hash
 * name and integrity-check members.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class Sha384DsaSignatureAlgorithmIdentifier : HashAlgorithmIdentifier
    {
        public Sha384DsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha384Dsa)
        {
        }

        public Sha384DsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }

        /// <summary>
        /// Returns a new SHA-384 instance on each call.
        /// </summary>
        public override HashAlgorithm GetHashAlgorithm() => SHA384.Create();
        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA384;
        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha384;
    }
}
