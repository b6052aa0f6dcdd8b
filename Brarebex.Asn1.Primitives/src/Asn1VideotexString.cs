/*
 * Models the universal tag-21 string type using the ASCII encoding. It can be built from text,
 * from child segments, or from a reader, with the encoding work done in Asn1BasicString. The
 * reader constructor's callback always creates nested items with validation on.
 */
namespace Brarebex.Asn1.Primitives
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 21)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 21)]
    public class Asn1VideotexString : Asn1BasicString {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 21);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 21);

        /// <summary>
        /// Encoding.ASCII replaces any character above 0x7F with '?', so "é" is written as the byte
        /// 3F and the original character cannot be recovered.
        /// </summary>
        public Asn1VideotexString(string value)
            : base(value, _PrimitiveIdentifier, Encoding.ASCII) {
        }

        public Asn1VideotexString(IReadOnlyList<Asn1VideotexString> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.ASCII) {
        }

        public Asn1VideotexString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.ASCII, binaryReader => new Asn1VideotexString(binaryReader, Asn1IdentifierValidation.Validate), mode) {
        }
    }
}
