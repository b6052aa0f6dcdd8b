/*
 * Represents the ASN.1 algorithm identifier SEQUENCE for Oids.Algorithms.Gost3411Gost3410. The
 * parameterless constructor fills in that OID, and the reader constructor decodes an existing
 * identifier through the base class.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Gost3411Gost3410SignatureIdentifier : Asn1AlgorithmIdentifier
    {
        public Gost3411Gost3410SignatureIdentifier() : base(Oids.Algorithms.Gost3411Gost3410)
        {
        }

        public Gost3411Gost3410SignatureIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.IdentifierOnly) : base(reader, mode)
        {
        }
    }
}
