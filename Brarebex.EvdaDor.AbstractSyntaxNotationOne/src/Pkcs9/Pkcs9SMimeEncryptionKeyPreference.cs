using System.IO;
using System.Linq;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs9
{
    /// <summary>
    /// The S/MIME encryption key preference attribute (RFC 8551): the certificate to encrypt to,
    /// named by [0] issuer and serial number, [1] recipient key identifier or [2] subject key
    /// identifier.
    /// </summary>
    public sealed class Pkcs9SMimeEncryptionKeyPreference : MessageAttribute
    {
        public static readonly OidSlim ObjectIdentifier = new OidSlim("1.2.840.113549.1.9.16.2.11");

        private static readonly IAsn1Factory[] _ParserFactories =
        {
            new Asn1ImplicitTaggedValueFactory<Asn1IssuerAndSerialNumber>(0),
            new Asn1ImplicitTaggedValueFactory<Asn1SubjectKeyRecipientKeyIdentifier>(1),
            new Asn1ImplicitTaggedValueFactory<Asn1OctetString>(2)
        };

        public Pkcs9SMimeEncryptionKeyPreference(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, _ParserFactories, mode)
        {
        }

        public Pkcs9SMimeEncryptionKeyPreference(Asn1IssuerAndSerialNumber issuerAndSerialNumber)
            : base(ObjectIdentifier, new Asn1ImplicitTaggedValue<Asn1IssuerAndSerialNumber>(0, issuerAndSerialNumber))
        {
        }

        /// <summary>
        /// Null when the preference names the key another way.
        /// </summary>
        public Asn1IssuerAndSerialNumber IssuerAndSerialNumber =>
            Values.OfType<Asn1IssuerAndSerialNumber>().FirstOrDefault()
            ?? Values.OfType<Asn1ImplicitTaggedValue<Asn1IssuerAndSerialNumber>>().FirstOrDefault()?.Content;
    }
}
