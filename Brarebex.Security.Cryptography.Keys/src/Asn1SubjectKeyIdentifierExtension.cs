using System.IO;
using System.Security.Cryptography;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The value of the subject key identifier extension, an OCTET STRING.
    /// </summary>
    public class Asn1SubjectKeyIdentifierExtension : Asn1OctetString
    {
        public static readonly Oid Id = new Oid("2.5.29.14");

        public Asn1SubjectKeyIdentifierExtension(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }
    }
}
