/*
 * Identifies SHA-1 as a hash usable with RSA and maps it to the platform SHA-1 implementation,
 * hash name and integrity-check value. Its two shared instances differ only in whether an ASN.1
 * NULL parameter follows the object identifier. The protected OID constructor lets subclasses
 * reuse the SHA-1 mapping under a different object identifier.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Sha1HashAlgorithmIdentifier : RsaHashAlgorithmIdentifier
    {
        /// <summary>
        /// Private, so a parameterised SHA-1 identifier built from values comes only from
        /// DefaultWithParameter.
        /// </summary>
        private Sha1HashAlgorithmIdentifier(Asn1Object details)
            : base(Oids.Algorithms.Sha1, details)
        {
        }

        private Sha1HashAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha1)
        {
        }

        protected Sha1HashAlgorithmIdentifier(OidSlim oid)
            : base(oid)
        {
        }

        public Sha1HashAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }

        public override HashAlgorithm GetHashAlgorithm() => SHA1.Create();

        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA1;

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha1;

        public static Sha1HashAlgorithmIdentifier Default { get; } = new Sha1HashAlgorithmIdentifier();

        /// <summary>
        /// Same object identifier as Default, but with an explicit NULL parameter encoded after it.
        /// </summary>
        public static Sha1HashAlgorithmIdentifier DefaultWithParameter { get; } =
            new Sha1HashAlgorithmIdentifier(Asn1Null.Default);
    }
}
