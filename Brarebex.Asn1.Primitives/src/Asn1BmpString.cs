/*
 * Universal tag-30 string that fixes the base string's encoding to big-endian UTF-16, with one
 * constructor for each of the base's three ways of building an object.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 30)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 30)]
    public class Asn1BmpString : Asn1BasicString
    {
        public Asn1BmpString(string value)
            : base(value, _PrimitiveIdentifier, Encoding.BigEndianUnicode)
        {
        }

        public Asn1BmpString(IReadOnlyList<Asn1BmpString> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.BigEndianUnicode)
        {
        }

        /// <summary>
        /// The outer object honours mode, but every child is read with Validate, so a child with
        /// another identifier is rejected.
        /// </summary>
        public Asn1BmpString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.BigEndianUnicode, binaryReader => new Asn1BmpString(binaryReader, Asn1IdentifierValidation.Validate), mode)
        {
        }

        /// <summary>
        /// Shared identifiers for the two forms, matching the two attributes above.
        /// </summary>
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 30);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 30);
    }
}
