/*
 * Models the universal tag-26 string type using the ASCII encoding. It can be built from text,
 * from child segments, or from a reader, with the encoding work done in Asn1BasicString. The
 * reader constructor's callback always builds nested items with validation on.
 */
namespace Brarebex.Asn1.Primitives
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 26)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 26)]
    public class Asn1VisibleString : Asn1BasicString {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 26);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 26);

        public Asn1VisibleString(string value)
            : base(value, _PrimitiveIdentifier, Encoding.ASCII) {
        }

        /// <summary>
        /// Lets a derived type store ASCII text under its own identifier instead of tag 26.
        /// Characters above 0x7F are written as '?'.
        /// </summary>
        protected Asn1VisibleString(string value, Identifier identifier)
            : base(value, identifier, Encoding.ASCII) {
        }

        public Asn1VisibleString(IReadOnlyList<Asn1VisibleString> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.ASCII) {
        }

        public Asn1VisibleString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.ASCII, binaryReader => new Asn1VisibleString(binaryReader, Asn1IdentifierValidation.Validate), mode) {
        }
    }
}
