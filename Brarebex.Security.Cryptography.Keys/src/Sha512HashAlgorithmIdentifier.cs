/*
 * Identifies SHA-512 as an RSA-context hash algorithm identifier written as an ASN.1 SEQUENCE.
 * Default has no parameters, and DefaultWithParameter carries an ASN.1 NULL. Here the details
 * constructor is public and the parameterless one is private, the reverse of the SHA-384 class.
 * Outside code therefore gets the parameterless form only through Default. The protected OID
 * constructor lets the SHA-512 RSA signature identifier reuse these overrides.
 */
using System.IO;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public class Sha512HashAlgorithmIdentifier : RsaHashAlgorithmIdentifier
    {
        public static Sha512HashAlgorithmIdentifier Default { get; } = new Sha512HashAlgorithmIdentifier();
        public static Sha512HashAlgorithmIdentifier DefaultWithParameter { get; } = new Sha512HashAlgorithmIdentifier(Asn1Null.Default);

        /// <summary>
        /// Public, so callers can attach any details object, not only the NULL used by
        /// DefaultWithParameter.
        /// </summary>
        public Sha512HashAlgorithmIdentifier(Asn1Object details)
            : base(Oids.Algorithms.Sha512, details)
        { }

        /// <summary>
        /// Private, so Default is the only parameterless instance built through this path.
        /// </summary>
        private Sha512HashAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha512)
        { }

        public Sha512HashAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, mode)
        { }

        protected Sha512HashAlgorithmIdentifier(OidSlim oid)
            : base(oid)
        { }

        /// <summary>
        /// Creates a new SHA512 instance per call, and the caller disposes it.
        /// </summary>
        public override HashAlgorithm GetHashAlgorithm()
        {
            return SHA512.Create();
        }

        public override HashAlgorithmName HashAlgorithmName => HashAlgorithmName.SHA512;

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm => MessageIntegrityCheckAlgorithm.Sha512;
    }
}
