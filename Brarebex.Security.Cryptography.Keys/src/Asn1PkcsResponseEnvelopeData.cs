using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The OCTET STRING that carries an encoded CMC response as signed content.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 4)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 4)]
    public class Asn1PkcsResponseEnvelopeData : Asn1OctetString
    {
        public Asn1PkcsResponseEnvelopeData(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }

        public Asn1PkcsResponseData Response => new Asn1PkcsResponseData(new BinaryReader(new MemoryStream(GetValue())));
    }
}
