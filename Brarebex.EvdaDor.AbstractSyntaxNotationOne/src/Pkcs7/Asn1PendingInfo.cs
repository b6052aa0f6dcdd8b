/*
 * Parses a sequence of two elements in fixed order, an integer and then a general time, and then
 * calls Freeze; neither value is kept in a property.
 */
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs7
{
    internal class Asn1PendingInfo : Asn1Sequence
    {
        public Asn1PendingInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.RELAXED) : base(reader, mode)
        {
            Register(r => new Asn1Integer(r));

            Register(r => new Asn1GeneralTime(r));

            Freeze();
        }
    }
}
