/*
 * Identifies SHA-512 with RSA signatures as an ASN.1 SEQUENCE. It inherits all SHA-512 hash
 * overrides and only replaces the OID with Sha512Rsa, or it parses the identifier from a stream.
 */
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public class Sha512RsaSignatureAlgorithmIdentifier : Sha512HashAlgorithmIdentifier
    {
        public Sha512RsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha512Rsa)
        { }

        public Sha512RsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, mode)
        { }
    }
}
