/*
 * Reads the certificate version INTEGER and maps it onto X509CertificateVersion.
 */
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The certificate version INTEGER inside the [0] tag.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 2)]
    public class Asn1X509CertificateVersion : Asn1Integer
    {
        public Asn1X509CertificateVersion(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }

        /// <summary>
        /// The enum cast checks no range. An encoded 2 gives Version3, while 5 gives an unnamed
        /// enum value.
        /// </summary>
        public X509CertificateVersion Version => (X509CertificateVersion)(int)Value;
    }
}
