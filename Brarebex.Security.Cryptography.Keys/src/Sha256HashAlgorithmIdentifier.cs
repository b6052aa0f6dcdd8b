/*
 * Identifies SHA-256 as a hash usable with RSA and maps it to the platform SHA-256 implementation,
 * hash name and integrity-check value. Its two shared instances differ only in whether an ASN.1
 * NULL parameter follows the object identifier. The protected OID constructor lets subclasses
 * reuse the SHA-256 mapping under their own object identifier.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Sha256HashAlgorithmIdentifier : RsaHashAlgorithmIdentifier
    {
        /// <summary>
        /// Private, so a parameterised SHA-256 identifier built from values comes only from
        /// DefaultWithParameter.
        /// </summary>
        private Sha256HashAlgorithmIdentifier(Asn1Object details)
            : base(Oids.Algorithms.Sha256, details)
        {
        }

        private Sha256HashAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha256)
        {
        }

        public Sha256HashAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }

        protected Sha256HashAlgorithmIdentifier(OidSlim oid)
            : base(oid)
        {
        }

        public override HashAlgorithm GetHashAlgorithm()
        {
            return SHA256.Create();
        }

        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA256;

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm =>
          MessageIntegrityCheckAlgorithm.Sha256;

        public static Sha256HashAlgorithmIdentifier Default { get; } = new Sha256HashAlgorithmIdentifier();

        /// <summary>
        /// Same object identifier as Default, but with an explicit NULL parameter encoded after it.
        /// </summary>
        public static Sha256HashAlgorithmIdentifier DefaultWithParameter { get; } =
            new Sha256HashAlgorithmIdentifier(Asn1Null.Default);
    }
}
