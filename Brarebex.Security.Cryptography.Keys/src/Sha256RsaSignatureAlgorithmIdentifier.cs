/*
 * Identifies RSA with SHA-256 by passing the Sha256Rsa object identifier to the protected base
 * constructor. It inherits every SHA-256 hash member unchanged.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Sha256RsaSignatureAlgorithmIdentifier : Sha256HashAlgorithmIdentifier
    {
        public Sha256RsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha256Rsa)
        {
        }

        public Sha256RsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
        }
    }
}
