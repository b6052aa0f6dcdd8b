/*
 * A registeredID general name: an object identifier encoded with context-specific primitive tag 8
 * instead of the universal OID tag. It can be read from a stream or built from an OidSlim, and
 * both the interface Value and ToString render the identifier's text.
 */
using Brarebex.Asn1.Primitives;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeRegisteredIdName : Asn1ObjectIdentifier, ISubjectAlternativeName
    {
        public SubjectAlternativeRegisteredIdName(OidSlim oid)
            : base(oid, new Identifier(IdentifierClass.ContextSpecific, IdentifierType.Primitive, 8))
        {
        }

        public SubjectAlternativeRegisteredIdName(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict)
            : base(reader, false, mode)
        {
        }

        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.RegisteredId;

        string ISubjectAlternativeName.Value => Value.ToString();

        public override string ToString()
        {
            // The output is the enum name, then a colon and space, then the identifier text,
            // giving "RegisteredId: " followed by Value's string.
            return Qualifier.ToString() + ": " + Value.ToString();
        }
    }
}
