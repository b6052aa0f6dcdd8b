/*
 * Represents a certificate request's inner sequence: version, subject name, public key info and an
 * attribute set under context tag 0. It is either parsed from a reader or built from values. Both
 * paths register the four parts in the same order and then freeze, because the order of the
 * Register calls is the field order in the encoding. Version and Subject are stored as they are
 * registered. The algorithm and key bytes are read back through the kept public key info.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    public class Asn1X509CertificateRequestInfo: Asn1Sequence
    {
        private readonly Asn1PublicKeyInfo _PublicKeyInfo;

        public Asn1X509CertificateRequestInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.RELAXED) : base(reader, mode)
        {
            Version               = (int) Register(r => new Asn1Integer(r)).Value;
            Subject               = Register(r => new Asn1X500DistinguishedName(r));
            _PublicKeyInfo        = Register(r => new Asn1PublicKeyInfo(reader));
            // The attributes are registered under implicit tag 0 as an unknown object and are not
            // exposed through any member.
            Register(r => Asn1ImplicitTaggedValue<Asn1UnknownObject>.Read(reader, 0, Asn1Factory.UnknownObjectFactory));
            Freeze();
        }

        /// <summary>
        /// Delegates with an empty attribute list, so the tag 0 element is still written, holding
        /// an empty sequence.
        /// </summary>
        public Asn1X509CertificateRequestInfo(int version, Asn1X500DistinguishedName subject, Asn1AlgorithmIdentifier publicKeyAlgorithm, Asn1RsaPublicKey publicKey) : this(version, subject, publicKeyAlgorithm, publicKey, Array.Empty<Asn1Object>())
        {
        }

        public Asn1X509CertificateRequestInfo(int version, Asn1X500DistinguishedName subject, Asn1AlgorithmIdentifier publicKeyAlgorithm, Asn1RsaPublicKey publicKey, IEnumerable<Asn1Object> attributes)
        {
            Version        = (int) Register(new Asn1Integer(version)).Value;
            Subject        = Register(subject);
            // The RSA key is saved to bytes first, and GetPublicKey later returns those bytes from
            // the public key info.
            _PublicKeyInfo = Register(new Asn1PublicKeyInfo(publicKeyAlgorithm, publicKey.Save()));
            // A null attribute list is replaced by an empty one, so the encoding always contains
            // the tag 0 element.
            Register(new Asn1ImplicitTaggedValue<Asn1Sequence>(0, new Asn1Sequence(attributes ?? Array.Empty<Asn1Object>())));
            Freeze();
        }

        public int Version { get; }

        public Asn1X500DistinguishedName Subject { get; }

        public Asn1AlgorithmIdentifier PublicKeyAlgorithm => _PublicKeyInfo.AlgorithmIdentifier;

        public byte[] GetPublicKey()
        {
            return _PublicKeyInfo.PublicKey;
        }
    }
}
