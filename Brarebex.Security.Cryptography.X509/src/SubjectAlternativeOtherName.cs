/*
 * An otherName general name kept as raw content under context-specific constructed tag 0, without
 * parsing. It reports the Other qualifier and an empty interface Value.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeOtherName : Asn1UnknownObject, ISubjectAlternativeName
    {
        string ISubjectAlternativeName.Value => string.Empty;

        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.Other;

        /// <summary>
        /// Unlike the other name types' reader constructors, mode has no default here, so every
        /// caller must pass it.
        /// </summary>
        public SubjectAlternativeOtherName(BinaryReader reader, Asn1IdentifierValidation mode) : base(reader, mode)
        {
        }

        public SubjectAlternativeOtherName(byte[] rawData) : base(new Identifier(IdentifierClass.ContextSpecific, IdentifierType.Constructed, 0), rawData)
        {
        }
    }
}
