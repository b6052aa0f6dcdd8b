/*
 * Represents ASN.1 universal tag 19 strings in either primitive or constructed form, with text
 * handled by Asn1BasicString using ASCII encoding.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 19)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 19)]
    public class Asn1PrintableString : Asn1BasicString
    {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 19);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 19);

        /// <summary>
        /// Primitive form holding the whole string in one segment.
        /// </summary>
        public Asn1PrintableString(string value)
            : base(value, _PrimitiveIdentifier, Encoding.ASCII)
        {
            // empty
        }

        /// <summary>
        /// Constructed form made of child string segments.
        /// </summary>
        public Asn1PrintableString(IReadOnlyList<Asn1PrintableString> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.ASCII)
        {
            // empty
        }

        /// <summary>
        /// The lambda builds a new Asn1PrintableString from the reader it receives, always with
        /// Validate rather than the mode passed here.
        /// </summary>
        public Asn1PrintableString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader,
                   Encoding.ASCII,
                   // ReSharper disable once ImplicitlyCapturedClosure
                   binaryReader => new Asn1PrintableString(binaryReader, Asn1IdentifierValidation.Validate),
                   mode)
        {
            // empty
        }
    }
}
