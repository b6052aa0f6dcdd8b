/*
 * An ASN.1 algorithm identifier for the MD2-with-RSA signature, encoded as a sequence. It can be
 * built from its OID or read from a stream.
 */
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Md2RsaSignatureIdentifier : Asn1AlgorithmIdentifier
    {
        /// <summary>
        /// Passes only the MD2-RSA OID to the base, so no parameters are supplied.
        /// </summary>
        public Md2RsaSignatureIdentifier() : base(Oids.Algorithms.Md2Rsa)
        {
        }

        /// <summary>
        /// Reading and validation are left to the base, with Strict as the default mode.
        /// </summary>
        public Md2RsaSignatureIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) :
            base(reader, mode)
        {
        }
    }
}
