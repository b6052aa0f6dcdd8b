/*
 * Parses and builds the signature type attribute as one sequence of object identifiers. The reader
 * path reads each sequence element through ReadTypes, the params path wraps each given OID, and
 * SignatureTypes flattens every sequence back to OIDs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs9
{
    /// <summary>
    /// The signature type attribute (RFC 3183): a SEQUENCE OF the OIDs that say what kind of
    /// signature this is, such as an originator or a domain signature.
    /// </summary>
    public sealed class Pkcs9SignatureType : MessageAttribute
    {
        public static readonly OidSlim ObjectIdentifier = new OidSlim("1.2.840.113549.1.9.16.2.28");

        private static readonly IAsn1Factory[] _ParserFactories =
        {
            new Asn1SequenceFactory<Asn1Sequence>((reader, mode) => new Asn1Sequence(reader, ReadTypes, mode))
        };

        public Pkcs9SignatureType(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, _ParserFactories, mode)
        {
        }

        /// <summary>
        /// No arguments give an empty sequence, and a null array throws from Select.
        /// </summary>
        public Pkcs9SignatureType(params OidSlim[] signatureTypes)
            : base(ObjectIdentifier, new Asn1Sequence(signatureTypes.Select(t => new Asn1ObjectIdentifier(t))))
        {
        }

        /// <summary>
        /// Items that are not object identifiers are skipped, and the OIDs of several sequences
        /// come in value order.
        /// </summary>
        public IEnumerable<OidSlim> SignatureTypes => Values.OfType<Asn1Sequence>().SelectMany(s => s.Items).OfType<Asn1ObjectIdentifier>().Select(o => o.Value);

        private static IEnumerable<Asn1Object> ReadTypes(BinaryReader reader)
        {
            while (true)
            {
                // The loop has no end test of its own, so how many identifiers are read rests with
                // whoever enumerates it.
                yield return new Asn1ObjectIdentifier(reader);
            }
        }
    }
}
