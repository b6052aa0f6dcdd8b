/*
 * The content-type attribute, whose value set holds an OID. Either constructor fills the base and
 * then extracts the first OID value into `ContentType`.
 */
using System.IO;
using System.Linq;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public sealed class Pkcs9ContentType : MessageAttribute
    {
        /// <summary>
        /// The value set is parsed only with the object-identifier factory.
        /// </summary>
        private static readonly Asn1Factory<Asn1ObjectIdentifier>[] _ParserFactories = new Asn1Factory<Asn1ObjectIdentifier>[] { Asn1Factory<Asn1ObjectIdentifier>.Default };
        public static OidSlim ObjectIdentifier = new OidSlim("1.2.840.113549.1.9.3", isRelative: false);

        /// <summary>
        /// Defaults to Validate mode for the outer sequence.
        /// </summary>
        public Pkcs9ContentType(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate) : base(reader, _ParserFactories, mode)
        {
            AnalyzeValues();
        }

        public Pkcs9ContentType(OidSlim contentType) : base(ObjectIdentifier, new Asn1ObjectIdentifier(contentType))
        {
            AnalyzeValues();
        }

        private void AnalyzeValues()
        {
            // First throws InvalidOperationException when the set holds no OID.
            ContentType = Values.OfType<Asn1ObjectIdentifier>().First().Value;
        }

        public OidSlim ContentType { get; private set; }
    }
}
