/*
 * Maps ASN.1 universal primitive tag 9 to Asn1UnknownObject, adding no decoding of its own.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 9)]
    public class Asn1Real : Asn1UnknownObject
    {
        public Asn1Real(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            // empty
        }
    }
}
