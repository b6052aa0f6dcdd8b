/*
 * Reads universal tag-11 values of either form entirely through Asn1UnknownObject's reading,
 * adding no members.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 11)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 11)]
    public class Asn1EmbeddedPdv : Asn1UnknownObject
    {
        public Asn1EmbeddedPdv(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {

        }
    }
}
