/*
 * Models the universal tag-28 string type, built from text, from child segments, or from a reader,
 * with the encoding work done in Asn1BasicString. The encoding is big-endian UTF-32 with no
 * byte-order mark. A character above U+FFFF, which .NET stores as two chars, becomes one four-byte
 * group. The reader constructor's callback always builds nested items with validation on.
 */
namespace Brarebex.Asn1.Primitives
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 28)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 28)]
    public class Asn1UniversalString : Asn1BasicString
    {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 28);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 28);

        /// <summary>
        /// UniversalString is UTF-32 big-endian, four bytes per character, so "A" becomes the
        /// bytes 00 00 00 41.
        /// </summary>
        private static readonly Encoding _Encoding = new UTF32Encoding(true, false);

        /// <summary>
        /// The text is stored in the primitive form. For example, a three-character string takes
        /// twelve content bytes.
        /// </summary>
        public Asn1UniversalString(string value)
            : base(value, _PrimitiveIdentifier, _Encoding)
        {
        }

        public Asn1UniversalString(IReadOnlyList<Asn1UniversalString> childItems)
            : base(childItems, _ConstructedIdentifier, _Encoding)
        {
        }

        public Asn1UniversalString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, _Encoding, binaryReader => new Asn1UniversalString(binaryReader, Asn1IdentifierValidation.Validate), mode)
        {
        }
    }
}
