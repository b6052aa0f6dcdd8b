/*
 * Identifies the RSASSA-PSS signature algorithm as an algorithm identifier whose parameters are an
 * RsaSsaPssParameters sequence. The hash-related members read through those parameters and fall
 * back to SHA-1 when no parameters or no hash identifier can be found. The signature padding is
 * fixed to PSS.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class RsaSsaPssSignatureAlgorithmIdentifier : RsaHashAlgorithmIdentifier
    {
        public RsaSsaPssSignatureAlgorithmIdentifier(RsaSsaPssParameters parameters)
            : base(Oids.Algorithms.RsaSsaPss, parameters)
        {
        }

        public RsaSsaPssSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, ReadElements, mode)
        {
        }

        /// <summary>
        /// Unlike the optional fields inside the parameters, the object identifier and the
        /// parameters sequence are both read unconditionally, in this order, each with enforced
        /// identifier validation.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.Enforce);
            yield return new RsaSsaPssParameters(reader, Asn1IdentifierValidation.Enforce);
        }

        /// <summary>
        /// Returns the first parameters item among the sequence items, or null when there is none,
        /// which is what triggers the SHA-1 fallbacks below.
        /// </summary>
        public RsaSsaPssParameters Parameters =>
            base.Items.OfType<RsaSsaPssParameters>()
            .FirstOrDefault();

        public override HashAlgorithmName HashAlgorithmName =>
                Parameters?.HashAlgorithmIdentifier?.HashAlgorithmName ??
                HashAlgorithmName.SHA1;

        public override HashAlgorithm GetHashAlgorithm() =>
            Parameters?.HashAlgorithmIdentifier?.GetHashAlgorithm() ??
            SHA1.Create();

        /// <summary>
        /// Always PSS, whatever the parameters contain.
        /// </summary>
        public override RSASignaturePadding RsaSignaturePadding => RSASignaturePadding.Pss;

        public override MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm =>
                    Parameters?.HashAlgorithmIdentifier?.MessageIntegrityCheckAlgorithm ??
                    MessageIntegrityCheckAlgorithm.Sha1;
    }
}
