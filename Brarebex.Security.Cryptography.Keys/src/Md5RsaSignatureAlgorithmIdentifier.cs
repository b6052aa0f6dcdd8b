/*
 * An ASN.1 sequence identifying the MD5-with-RSA signature algorithm. It reuses the MD5 hash
 * identifier base, giving it the signature OID instead.
 */
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Md5RsaSignatureAlgorithmIdentifier : Md5HashAlgorithmIdentifier
    {
        /// <summary>
        /// Hands the base the MD5-RSA OID in place of the plain MD5 hash OID.
        /// </summary>
        public Md5RsaSignatureAlgorithmIdentifier() : base(Oids.Algorithms.Md5Rsa)
        {
        }

        /// <summary>
        /// Parsing goes entirely through the MD5 hash identifier base.
        /// </summary>
        public Md5RsaSignatureAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) :
            base(reader, mode)
        {
        }
    }
}
