/*
 * Wraps the encryption key preference attribute whose value is a bare issuer and serial number
 * with no tag. Pkcs9SMimeEncryptionKeyPreference instead wraps it in an implicit [0]. The value is
 * either parsed from a reader or built from a given one.
 */
using System.IO;
using System.Linq;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs9
{
    /// <summary>
    /// Microsoft's encryption key preference attribute: the issuer and serial number of the
    /// certificate to encrypt to.
    /// </summary>
    public sealed class Pkcs9SMimeMicrosoftEncryptionKeyPreference : MessageAttribute
    {
        public static readonly OidSlim ObjectIdentifier = new OidSlim("1.3.6.1.4.1.311.16.4");

        private static readonly IAsn1Factory[] _ParserFactories = { Asn1Factory<Asn1IssuerAndSerialNumber>.Default };

        public Pkcs9SMimeMicrosoftEncryptionKeyPreference(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, _ParserFactories, mode)
        {
        }

        public Pkcs9SMimeMicrosoftEncryptionKeyPreference(Asn1IssuerAndSerialNumber issuerAndSerialNumber)
            : base(ObjectIdentifier, issuerAndSerialNumber)
        {
        }

        /// <summary>
        /// Null when no value of that type was read or given.
        /// </summary>
        public Asn1IssuerAndSerialNumber IssuerAndSerialNumber => Values.OfType<Asn1IssuerAndSerialNumber>().FirstOrDefault();
    }
}
