/*
 * Models the universal tag-12 string type with UTF-8 as its byte encoding. It can be built from
 * text, from child segments in the constructed form, or from a reader, with the encoding work done
 * in Asn1BasicString. The reader constructor's callback always builds nested items with validation
 * on.
 */
namespace Brarebex.Asn1.Primitives
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 12)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 12)]
    public class Asn1Utf8String : Asn1BasicString {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 12);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 12);

        /// <summary>
        /// UTF-8 uses one to four bytes per character, so "é" takes the two bytes C3 A9 and the
        /// byte count can exceed the character count.
        /// </summary>
        public Asn1Utf8String(string value)
            : base(value, _PrimitiveIdentifier, Encoding.UTF8) {
        }

        public Asn1Utf8String(IReadOnlyList<Asn1Utf8String> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.UTF8) {
        }

        public Asn1Utf8String(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.UTF8, binaryReader => new Asn1Utf8String(binaryReader, Asn1IdentifierValidation.Validate), mode) {
        }
    }
}
