/*
 * Represents the ASN.1 universal string type with tag 27 and encodes its text as ASCII through the
 * shared Asn1BasicString base. The primitive form is built from a plain string, the constructed
 * form from a list of child strings of the same type, and a decoded value is read from a
 * BinaryReader.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 27)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 27)]
    public class Asn1GeneralString : Asn1BasicString
    {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 27);

        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 27);


        public Asn1GeneralString(string value)
            : base(value, _PrimitiveIdentifier, Encoding.ASCII)
        {
        }


        public Asn1GeneralString(IReadOnlyList<Asn1GeneralString> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.ASCII)
        {
        }


        /// <summary>
        /// The delegate handed to the base always builds further instances with validation on,
        /// whatever mode is passed for this element. Each such instance must therefore carry one of
        /// the two tag-27 identifiers.
        /// </summary>
        public Asn1GeneralString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.ASCII, binaryReader => new Asn1GeneralString(binaryReader, Asn1IdentifierValidation.Validate), mode)
        {
        }
    }
}
