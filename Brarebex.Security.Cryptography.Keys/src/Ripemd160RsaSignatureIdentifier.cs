/*
 * Algorithm identifier encoded as an ASN.1 SEQUENCE. It is either created for the Ripemd160Rsa
 * algorithm identifier or read from a stream by the base class, with loose validation unless a
 * mode is given.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.PC, (int)Asn1Type.Sequence)]
    public class Ripemd160RsaSignatureIdentifier : Asn1AlgorithmIdentifier
    {
        public Ripemd160RsaSignatureIdentifier()
            : base(Oids.Algorithms.Ripemd160Rsa)
        {
        }

        public Ripemd160RsaSignatureIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Loose)
            : base(reader, mode)
        {
        }
    }
}
