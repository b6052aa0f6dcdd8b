/*
 * Describes the MD5 hash algorithm as an ASN.1 SEQUENCE identifier on top of
 * RsaHashAlgorithmIdentifier. Two shared instances carry the MD5 OID: one with no details and one
 * with ASN.1 NULL as details. The reader constructor decodes an identifier from a stream instead.
 * The overrides link the identifier to a .NET MD5 hasher, HashAlgorithmName.MD5 and the library's
 * own algorithm enum.
 */
using System.IO;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys {
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Md5HashAlgorithmIdentifier : RsaHashAlgorithmIdentifier {

        public static Md5HashAlgorithmIdentifier Default { get; } = new Md5HashAlgorithmIdentifier();

        /// <summary>
        /// Carries Asn1Null.Default as details, while Default passes none to the base.
        /// </summary>
        public static Md5HashAlgorithmIdentifier DefaultWithParameter { get; } = new Md5HashAlgorithmIdentifier(Asn1Null.Default);

        private Md5HashAlgorithmIdentifier(Asn1Object details)
            : base(Oids.Algorithms.Md5,
                details) { }

        private Md5HashAlgorithmIdentifier()
            : base(Oids.Algorithms.Md5) { }

        /// <summary>
        /// Lets a derived type reuse the MD5 behaviour under a different OID.
        /// </summary>
        protected Md5HashAlgorithmIdentifier(OidSlim oid)
            : base(oid) { }

        public Md5HashAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.FullCheck)
            : base(reader, mode) { }

        public override HashAlgorithm GetHashAlgorithm() {
            // Creates a new MD5 instance on each call, and the caller must dispose it.
            return MD5.Create();
        }

        public override HashAlgorithmName HashAlgorithmName {
            get => HashAlgorithmName.MD5;
        }

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm {
            get => MessageIntegrityCheckAlgorithm.MD5;
        }
    }
}
