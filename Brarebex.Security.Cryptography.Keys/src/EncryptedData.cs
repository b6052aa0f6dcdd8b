/*
 * Decodes an ASN.1 SEQUENCE made of an integer followed by an EncryptedContentInfo; the only
 * constructor reads from a BinaryReader.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class EncryptedData : Asn1Sequence
    {
        public EncryptedData(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.IdentifierOnly) : base(reader, ReadElements, mode)
        {
        }

        /// <summary>
        /// The iterator yields in order, so the integer is read from the stream before the content
        /// info.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1Integer(reader);
            yield return new EncryptedContentInfo(reader);
        }
    }
}
