/*
 * Identifies DSA with SHA-224 as a plain algorithm identifier holding the Sha224Dsa object
 * identifier. It overrides no hash members, so it supplies no hash mapping of its own.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Sha224DsaSignatureIdentifier : Asn1AlgorithmIdentifier
    {
        public Sha224DsaSignatureIdentifier()
            : base(Oids.Algorithms.Sha224Dsa)
        {
        }

        public Sha224DsaSignatureIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }
    }
}
