/*
 * A URI general name held as an IA5 string and built from text or read from a stream. Its
 * qualifier is Uri, and the interface Value returns the string content unparsed.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeUriName : Asn1IA5String, ISubjectAlternativeName
    {
        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.Uri;

        public SubjectAlternativeUriName(string value) : base(value)
        {
        }

        public SubjectAlternativeUriName(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) : base(reader, mode)
        {
        }

        string ISubjectAlternativeName.Value => Value;
    }
}
