/*
 * Parses the to-be-signed body of an X.509 certificate by reading each field in turn from one
 * reader: version, serial number, signature algorithm, issuer, validity, subject and public key
 * info, and then the optional parts. Version and serial number are held as lazy values, so their
 * conversion runs on first access and not while parsing. The object is frozen once every field has
 * been taken.
 */
using System;
using System.IO;
using System.Numerics;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;


namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    public class Asn1TbsCertificate : Asn1Sequence
    {
        private readonly Lazy<BigInteger> _SerialNumber;
        private readonly Lazy<int> _Version;

        public int Version => _Version.Value;
        public BigInteger SerialNumber => _SerialNumber.Value;

        public Asn1UnknownObject Extensions { get; }

        public Asn1BitString SubjectUniqueId { get; }
        public Asn1BitString IssuerUniqueId { get; }
        public Asn1SubjectPublicKeyInfo PublicKeyInfo { get; }
        public Asn1X500DistinguishedName Subject { get; }
        public Asn1Validity Validity { get; }
        public Asn1X500DistinguishedName Issuer { get; }
        public Asn1AlgorithmIdentifier SignatureAlgorithm { get; }

        public Asn1TbsCertificate(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.StrictValidation)
            : base(reader, mode)
        {
            // The version sits inside explicit tag 0. The converter unwraps the tagged integer to
            // an int, and it runs only when Version is first read.
            _Version = Register(r => Asn1TaggedValue<Asn1Integer>.Read(r, 0), v => (int)v.Value.Value);
            _SerialNumber = RegisterBigInteger();
            SignatureAlgorithm = Register(Asn1AlgorithmIdentifier.Read);
            Issuer = Register(r => new Asn1X500DistinguishedName(r, Asn1IdentifierValidation.StrictValidation));
            Validity = Register(r => new Asn1Validity(r, Asn1IdentifierValidation.StrictValidation));
            Subject = Register(r => new Asn1X500DistinguishedName(r, Asn1IdentifierValidation.StrictValidation));
            PublicKeyInfo = Register(r => new Asn1SubjectPublicKeyInfo(r, Asn1IdentifierValidation.StrictValidation));

            // Tags 1 and 2 are optional implicit bit strings. When one is absent, its property is
            // never assigned and stays null.
            if (TryRegisterImplicitValue(1, out Asn1BitString issuerUniqueId))
            {
                IssuerUniqueId = issuerUniqueId;
            }

            if (TryRegisterImplicitValue(2, out Asn1BitString subjectUniqueId))
            {
                SubjectUniqueId = subjectUniqueId;
            }

            // Extensions are kept as an unknown object rather than being parsed further. The
            // property is null when none follow.
            if (TryRegister<Asn1UnknownObject>(Asn1Factory.UnknownObjectFactory, out var extensions))
            {
                Extensions = extensions;
            }

            Freeze();
        }
    }
}
