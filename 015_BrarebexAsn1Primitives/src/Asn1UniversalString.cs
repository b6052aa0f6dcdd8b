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
        /// Encoding.Unicode here is UTF-16 little-endian, two bytes per code unit, so "A" becomes
        /// the bytes 41 00.
        /// </summary>
        public Asn1UniversalString(string value)
            : base(value, _PrimitiveIdentifier, Encoding.Unicode)
        {
        }

        public Asn1UniversalString(IReadOnlyList<Asn1UniversalString> childItems)
            : base(childItems, _ConstructedIdentifier, Encoding.Unicode)
        {
        }

        /// <summary>
        /// Child strings of a constructed form are each decoded with the same encoding.
        /// </summary>
        public Asn1UniversalString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, Encoding.Unicode, binaryReader => new Asn1UniversalString(binaryReader, Asn1IdentifierValidation.Validate), mode)
        {
        }
    }
}
