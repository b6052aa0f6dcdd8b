/*
 * Decodes the ASN.1 ObjectDescriptor type (universal tag 7) by reusing Asn1UnknownObject's
 * reading. Validation accepts only the primitive and constructed tag-7 identifiers, because this
 * class declares its own attributes.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 7)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 7)]
    public class Asn1ObjectDescriptor : Asn1UnknownObject
    {
        public Asn1ObjectDescriptor(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }
    }
}
