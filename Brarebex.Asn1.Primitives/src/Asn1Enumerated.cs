/*
 * Universal tag-10 enumerated value, encoded and read exactly like Asn1Integer but under its own
 * identifier.
 */
using System.IO;
using System.Numerics;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 10)]
    public class Asn1Enumerated : Asn1Integer
    {
        public Asn1Enumerated(BigInteger value)
            : base(value, _Identifier, new Length(value.ToByteArray().Length))
        {
        }

        public Asn1Enumerated(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }

        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 10);
    }
}
