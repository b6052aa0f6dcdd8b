/*
 * Reads universal tag-8 values of either form entirely through Asn1UnknownObject's reading, adding
 * no members.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 8)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 8)]
    public class Asn1External : Asn1UnknownObject
    {
        public Asn1External(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {

        }
    }
}
