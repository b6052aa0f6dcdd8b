/*
 * Represents the ASN.1 universal string type with tag 18 and keeps its text as ASCII through
 * Asn1BasicString. It is built from a plain string as the primitive form, from a list of
 * same-typed children as the constructed form, or by decoding from a BinaryReader.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 18)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 18)]
    public class Asn1NumericString : Asn1BasicString
    {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 18);

        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 18);


        public Asn1NumericString(string value)
            : base(value, _PrimitiveIdentifier, Encoding.ASCII)
        {
        }


        public Asn1NumericString(IReadOnlyList<Asn1NumericString> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.ASCII)
        {
        }


        /// <summary>
        /// The mode covers only this element. The delegate given to the base always builds further
        /// Asn1NumericString instances in Validate mode, so they need one of the two tag-18
        /// identifiers.
        /// </summary>
        public Asn1NumericString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.ASCII, binaryReader => new Asn1NumericString(binaryReader, Asn1IdentifierValidation.Validate), mode)
        {
        }
    }
}
