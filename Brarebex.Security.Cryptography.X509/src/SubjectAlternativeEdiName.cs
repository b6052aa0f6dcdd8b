/*
 * An EDI party name stored as raw content under a context-specific constructed tag 5, with its
 * fields left unparsed. It reports the EdiParty qualifier and an empty Value.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeEdiName : Asn1UnknownObject, ISubjectAlternativeName
    {
        /// <summary>
        /// This identifier is applied only by the byte-array constructor. The reader constructor
        /// does not pass it.
        /// </summary>
        private static readonly Identifier Identifier = new Identifier(IdentifierClass.ContextSpecific, IdentifierType.Constructed, 5);

        public SubjectAlternativeEdiName(byte[] data)
            : base(Identifier, data)
        {
        }

        public SubjectAlternativeEdiName(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) : base(reader, mode)
        {
        }

        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.EdiParty;

        public string Value => string.Empty;
    }
}
