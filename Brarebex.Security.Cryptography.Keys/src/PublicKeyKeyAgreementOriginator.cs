/*
 * Wraps a public key and its algorithm identifier as a key agreement originator. When encoded, the
 * key info is implicitly tagged with 1.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    public class PublicKeyKeyAgreementOriginator : KeyAgreementOriginator
    {
        private readonly Asn1PublicKeyInfo _PublicKeyInfo;

        public Asn1AlgorithmIdentifier AlgorithmIdentifier => _PublicKeyInfo.AlgorithmIdentifier;

        public byte[] PublicKey => _PublicKeyInfo.PublicKey;

        public PublicKeyKeyAgreementOriginator(Asn1PublicKeyInfo publicKeyInfo)
        {
            _PublicKeyInfo = publicKeyInfo ?? throw new ArgumentNullException(nameof(publicKeyInfo));
        }

        public PublicKeyKeyAgreementOriginator(Asn1AlgorithmIdentifier algorithmIdentifier, byte[] publicKeyData)
        {
            _PublicKeyInfo = new Asn1PublicKeyInfo(algorithmIdentifier, publicKeyData);
        }

        /// <summary>
        /// Implicit tag 1 replaces the key info's own identifier in the output.
        /// </summary>
        internal override Asn1Object ToAsn1Object() => new Asn1ImplicitTaggedValue<Asn1PublicKeyInfo>(1, _PublicKeyInfo);

        /// <summary>
        /// Pairs a curve-less EC public key identifier with the serialized public point from the
        /// given parameters.
        /// </summary>
        public static PublicKeyKeyAgreementOriginator ForEcDiffiePublicKeyWithNistP256Curve(ECParameters parameters)
            => new PublicKeyKeyAgreementOriginator(ECPublicKeyIdentifier.DefaultWithoutCurve, ECPublicKey.Serialize(parameters));
    }
}
