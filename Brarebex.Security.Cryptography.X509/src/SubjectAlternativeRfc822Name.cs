/*
 * An email address general name held as an IA5 string and built from text or read from a stream.
 * Its qualifier is Rfc822, and the interface Value returns the string content.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeRfc822Name : Asn1IA5String, ISubjectAlternativeName
    {
        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.Rfc822;

        public SubjectAlternativeRfc822Name(string value) : base(value)
        {
        }

        public SubjectAlternativeRfc822Name(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) : base(reader, mode)
        {
        }

        string ISubjectAlternativeName.Value => Value;
    }
}
