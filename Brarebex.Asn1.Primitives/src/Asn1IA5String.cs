/*
 * Represents the ASN.1 universal string type with tag 22 and encodes text as ASCII via
 * Asn1BasicString. Instances are built from a single string as the primitive form, from a list of
 * same-typed children as the constructed form, or by decoding from a BinaryReader.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 22)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 22)]
    public class Asn1IA5String : Asn1BasicString
    {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 22);

        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 22);


        public Asn1IA5String(string value)
            : base(value, _PrimitiveIdentifier, Encoding.ASCII)
        {
        }


        public Asn1IA5String(IReadOnlyList<Asn1IA5String> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.ASCII)
        {
        }


        /// <summary>
        /// Whatever mode is given here, the delegate passed to the base builds further
        /// Asn1IA5String instances in Validate mode. Each of them must therefore have one of the
        /// two tag-22 identifiers.
        /// </summary>
        public Asn1IA5String(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.ASCII, binaryReader => new Asn1IA5String(binaryReader, Asn1IdentifierValidation.Validate), mode)
        {
        }
    }
}
