/*
 * Identifies SHA-384 with RSA signatures as an ASN.1 SEQUENCE. It keeps every SHA-384 hash
 * override from its base class and only swaps in the Sha384Rsa OID through the protected base
 * constructor, or it parses the identifier from a stream.
 */
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Composite, (int)Asn1Type.Sequence)]
    public class Sha384RsaSignatureAlgorithmIdentifier : Sha384HashAlgorithmIdentifier
    {
        public Sha384RsaSignatureAlgorithmIdentifier()
            : base(Oids.Algorithms.Sha384Rsa)
        { }

        public Sha384RsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Relaxed)
            : base(reader, mode)
        { }
    }
}
