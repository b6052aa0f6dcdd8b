/*
 * An x400Address general name kept as raw content under context-specific constructed tag 3, with
 * its structure left unparsed. Value is always empty and Qualifier is X400Address.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeX400Name : Asn1UnknownObject, ISubjectAlternativeName
    {
        /// <summary>
        /// This identifier is applied only by the byte-array constructor. Names read from a stream
        /// take the identifier the base reader produces.
        /// </summary>
        private static readonly Identifier DefaultIdentifier = new Identifier(IdentifierClass.ContextSpecific, IdentifierType.Constructed, 3);

        public SubjectAlternativeX400Name(byte[] data)
            : base(DefaultIdentifier, data)
        {
        }

        public SubjectAlternativeX400Name(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) : base(reader, mode)
        {
        }

        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.X400Address;

        public string Value => string.Empty;
    }
}
