/*
 * A GeneralNames SEQUENCE whose elements are general-name choices. It is either read from a stream
 * through GeneralNameFactory or built from existing name objects. The decoded names can be fetched
 * all at once or filtered by concrete type.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1GeneralNames : Asn1Sequence
    {
        private readonly IReadOnlyCollection<ISubjectAlternativeName> _Names;

        public Asn1GeneralNames(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict)
            : base(reader, mode)
        {
            // Each element is read as a tagged choice, and OfType keeps only results that
            // implement ISubjectAlternativeName.
            _Names = RegisterCollection(r => GeneralNameFactory.Read(reader)).OfType<ISubjectAlternativeName>().ToList();

            Freeze();
        }

        public Asn1GeneralNames(IEnumerable<ISubjectAlternativeName> names)
        {
            // Each name is wrapped in an implicit tag numbered by its Qualifier cast to byte.
            // _Names keeps the unwrapped Content rather than the wrappers.
            _Names = RegisterCollection(names.Select(x
                => new Asn1ImplicitTaggedValue<Asn1Object>((byte)x.Qualifier, (Asn1Object)x))).Select(e => e.Content).OfType<ISubjectAlternativeName>().ToList();

            Freeze();
        }

        public IEnumerable<T> GetNamesOfType<T>() where T : ISubjectAlternativeName
        {
            return _Names.OfType<T>();
        }

        public IEnumerable<ISubjectAlternativeName> GetAllNames()
        {
            return _Names;
        }
    }
}
