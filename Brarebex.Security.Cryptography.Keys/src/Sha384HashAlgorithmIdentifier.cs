/*
 * Identifies SHA-384 as an RSA-context hash algorithm identifier written as an ASN.1 SEQUENCE. Two
 * shared instances exist: Default has no parameters, and DefaultWithParameter carries an ASN.1
 * NULL as its details. The protected OID constructor lets subclasses, such as the SHA-384 RSA
 * signature identifier, reuse these SHA-384 overrides under a different OID.
 */
using System.IO;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public class Sha384HashAlgorithmIdentifier : RsaHashAlgorithmIdentifier
    {
        public static Sha384HashAlgorithmIdentifier Default { get; } = new Sha384HashAlgorithmIdentifier();
        /// <summary>
        /// Differs from Default only in passing Asn1Null.Default as details, so both encodings of
        /// the parameter field are available as ready instances.
        /// </summary>
        public static Sha384HashAlgorithmIdentifier DefaultWithParameter { get; } = new Sha384HashAlgorithmIdentifier(Asn1Null.Default);

        /// <summary>
        /// Private, so outside code gets the NULL-parameter form only through DefaultWithParameter.
        /// </summary>
        private Sha384HashAlgorithmIdentifier(Asn1Object details)
            : base(Oids.Algorithms.Sha384, details)
        { }

        public Sha384HashAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha384)
        { }

        public Sha384HashAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, mode)
        { }

        protected Sha384HashAlgorithmIdentifier(OidSlim oid)
            : base(oid)
        { }

        /// <summary>
        /// Creates a new SHA384 instance per call, and the caller disposes it.
        /// </summary>
        public override HashAlgorithm GetHashAlgorithm()
        {
            return SHA384.Create();
        }

        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA384;

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha384;
    }
}
