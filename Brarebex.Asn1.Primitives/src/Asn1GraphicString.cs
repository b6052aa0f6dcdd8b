/*
 * Represents the ASN.1 universal string type with tag 25 and stores its text as ASCII through
 * Asn1BasicString. A value can come from a plain string as the primitive form, from a list of
 * same-typed children as the constructed form, or from a BinaryReader when decoding.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 25)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 25)]
    public class Asn1GraphicString : Asn1BasicString
    {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 25);

        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 25);


        public Asn1GraphicString(string value)
            : base(value, _PrimitiveIdentifier, Encoding.ASCII)
        {
        }


        public Asn1GraphicString(IReadOnlyList<Asn1GraphicString> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.ASCII)
        {
        }


        /// <summary>
        /// The mode governs only this element. The delegate passed to the base creates further
        /// Asn1GraphicString instances with validation always enabled, so they must use one of the
        /// two tag-25 identifiers.
        /// </summary>
        public Asn1GraphicString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.ASCII, binaryReader => new Asn1GraphicString(binaryReader, Asn1IdentifierValidation.Validate), mode)
        {
        }
    }
}
