/*
 * Models the universal tag-20 string type with ISO-8859-1 as its byte encoding. It can be built
 * from text (primitive form), from a list of child segments (constructed form), or from a reader.
 * All the encoding work happens in Asn1BasicString. The reader constructor supplies a callback
 * that builds a nested Asn1TeletexString from a reader, always with identifier validation on,
 * whatever mode was passed in.
 */
namespace Brarebex.Asn1.Primitives
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 20)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 20)]
    public class Asn1TeletexString : Asn1BasicString {
        /// <summary>
        /// ISO-8859-1 uses one byte per character, so "é" encodes as the single byte E9 and a
        /// five-character string takes five bytes.
        /// </summary>
        private static readonly Encoding _Encoding = Encoding.GetEncoding("ISO-8859-1");

        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 20);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 20);

        public Asn1TeletexString(string value)
            : base(value, _PrimitiveIdentifier, _Encoding) {
        }

        public Asn1TeletexString(IReadOnlyList<Asn1TeletexString> childItems)
            : base(childItems, _ConstructedIdentifier, _Encoding) {
        }

        public Asn1TeletexString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, _Encoding, binaryReader => new Asn1TeletexString(binaryReader, Asn1IdentifierValidation.Validate), mode) {
        }
    }
}
