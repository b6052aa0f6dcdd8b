/*
 * A directoryName general name, modelled as a sequence with one registered child, an X.500
 * distinguished name. It can be built from a parsed name or a name string, or read from a stream.
 * Value returns that name's own Value text.
 */
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;
using System.IO;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeDirectoryName : Asn1Sequence, ISubjectAlternativeName
    {
        public SubjectAlternativeDirectoryName(Asn1X500DistinguishedName name)
        {
            Name = Register(name);

            Freeze();
        }

        public Asn1X500DistinguishedName Name { get; }

        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.Directory;

        public string Value => Name.Value;

        public SubjectAlternativeDirectoryName(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict)
            : base(reader, mode)
        {
            // The child is decoded from the reader given to the registration callback, after the
            // base constructor has read the enclosing header.
            Name = Register(r => new Asn1X500DistinguishedName(r));

            Freeze();
        }

        /// <summary>
        /// The string is parsed by Asn1X500DistinguishedName and then follows the same Register and
        /// Freeze path as the parsed-name constructor.
        /// </summary>
        public SubjectAlternativeDirectoryName(string distinguishedName)
            : this(new Asn1X500DistinguishedName(distinguishedName))
        {
        }
    }
}
