using System.IO;
using System.Numerics;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    /// <summary>
    /// To be signed certificate
    /// </summary>
    public class Asn1TbsCertificate : Asn1Sequence
    {
        private readonly System.Lazy<BigInteger> _SerialNumber;
        private readonly System.Lazy<int> _Version;

        /// <summary>
        /// Creates a new instance of the <see cref="Asn1TbsCertificate"/> class.
        /// </summary>
        /// <param name="reader">Reader to read the ASN.1 sequence</param>
        /// <param name="mode">Controls the default behaviour to validate the ASN.1 type information</param>
        public Asn1TbsCertificate(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Default)
            : base(reader, mode)
        {
            // The version is the explicit context tag 0. The stored value is the encoded number,
            // so a v3 certificate gives 2 here.
            _Version = Register(r => Asn1TaggedValue<Asn1Integer>.Read(r, 0), v => (int)v.Value.Value);
            // Serial and version are converted lazily; their values are only taken when the
            // properties are read.
            _SerialNumber = RegisterBigInteger();
            SignatureAlgorithm = Register(Asn1AlgorithmIdentifier.Read);
#pragma warning disable HAA0101 // Array allocation for params parameter
            Issuer = Register(r => new Asn1X500DistinguishedName(r, Asn1IdentifierValidation.Default));
#pragma warning restore HAA0101 // Array allocation for params parameter
#pragma warning disable HAA0101 // Array allocation for params parameter
            Validity = Register(r => new Asn1Validity(r, Asn1IdentifierValidation.Default));
#pragma warning restore HAA0101 // Array allocation for params parameter
            Subject = Register(r => new Asn1X500DistinguishedName(r, Asn1IdentifierValidation.Default));
            PublicKeyInfo = Register(r => new Asn1SubjectPublicKeyInfo(r, Asn1IdentifierValidation.Default));
            // Issuer and subject unique ids are optional implicit tags 1 and 2; when one is
            // missing its property stays null.
            if (TryRegisterImplicitValue(1, out Asn1BitString issuerUniqueId)) IssuerUniqueId = issuerUniqueId;
            if (TryRegisterImplicitValue(2, out Asn1BitString subjectUniqueId)) SubjectUniqueId = subjectUniqueId;
            // Extensions, explicit tag 3, are kept undecoded and stay null when absent. The order
            // of these reads follows the certificate layout and must not change.
            if (TryRegister(Asn1Factory.UnknownObjectFactory, out Asn1UnknownObject extensions)) Extensions = extensions;
            // Only after Freeze are all the registered fields complete.
            Freeze();
        }

        /// <summary>
        /// Version of the TBC
        /// </summary>
        public int Version => _Version.Value;

        /// <summary>
        /// The signer serial number
        /// </summary>
        public BigInteger SerialNumber => _SerialNumber.Value;

        /// <summary>
        /// Parser for the extensions.
        /// </summary>
        public Asn1UnknownObject Extensions { get; }

        /// <summary>
        /// Subject unique identifier.
        /// </summary>
        public Asn1BitString SubjectUniqueId { get; }

        /// <summary>
        /// Issuer unique identifier.
        /// </summary>
        public Asn1BitString IssuerUniqueId { get; }

        /// <summary>
        /// Public key information.
        /// </summary>
        public Asn1SubjectPublicKeyInfo PublicKeyInfo { get; }

        /// <summary>
        /// Subject
        /// </summary>
        public Asn1X500DistinguishedName Subject { get; }

        /// <summary>
        /// Validity
        /// </summary>
        public Asn1Validity Validity { get; }

        /// <summary>
        /// Issuer.
        /// </summary>
        public Asn1X500DistinguishedName Issuer { get; }

        /// <summary>
        /// Signature algorithm.
        /// </summary>
        public Asn1AlgorithmIdentifier SignatureAlgorithm { get; }
    }
}
