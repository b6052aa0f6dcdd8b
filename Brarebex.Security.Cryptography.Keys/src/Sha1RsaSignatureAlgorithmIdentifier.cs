/*
 * Identifies RSA with SHA-1 by passing the Sha1Rsa object identifier to the protected base
 * constructor. It inherits every SHA-1 hash member unchanged.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Sha1RsaSignatureAlgorithmIdentifier : Sha1HashAlgorithmIdentifier
    {
        public Sha1RsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha1Rsa)
        {
        }

        public Sha1RsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }
    }
}
