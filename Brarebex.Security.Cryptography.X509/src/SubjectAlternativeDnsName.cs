/*
 * A DNS name general name held as an IA5 string and built from text or read from a stream. Its
 * qualifier is Dns, and the interface Value returns the inherited string content.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeDnsName : Asn1IA5String, ISubjectAlternativeName
    {
        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.Dns;

        public SubjectAlternativeDnsName(string value) : base(value)
        {
        }

        public SubjectAlternativeDnsName(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) : base(reader, mode)
        {
        }

        string ISubjectAlternativeName.Value => Value;
    }
}
