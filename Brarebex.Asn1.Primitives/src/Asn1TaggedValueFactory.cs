/*
 * Two factories that recognise only context-specific identifiers with one configured tag number.
 * Any other identifier gets null, so a caller looping over several factories, as Asn1Set does,
 * moves on to the next one. The implicit variant hands the reader directly to the inner factory.
 * The explicit variant reads a complete Asn1TaggedValue<T> wrapper around the inner value. Without
 * an inner factory, each variant falls back to Asn1Factory<T>.Default.
 */
namespace Brarebex.Asn1.Primitives {
    using System.IO;

    public class Asn1ImplicitTaggedValueFactory<T> : IAsn1Factory where T : Asn1Object {
        private readonly int _TagNumber;
        private readonly IAsn1Factory _ValueFactory;

        public Asn1ImplicitTaggedValueFactory(int tagNumber)
            : this(tagNumber, Asn1Factory<T>.Default) {
        }

        public Asn1ImplicitTaggedValueFactory(int tagNumber, IAsn1Factory factory) {
            _TagNumber = tagNumber;
            _ValueFactory = factory;
        }

        public Asn1Object Create(Identifier identifier, BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate) {
            // Returning null instead of throwing lets the next factory in a list try the same
            // identifier.
            if(identifier.Class != IdentifierClass.ContextSpecific || identifier.Number != _TagNumber) return null;
            // Under implicit tagging, the identifier on the wire is the context tag rather than
            // the inner type's own, so the inner factory's identifier check is switched off.
            return _ValueFactory.Create(identifier, reader, Asn1IdentifierValidation.Ignore);
        }
    }

    public class Asn1TaggedValueFactory<T> : IAsn1Factory where T : Asn1Object {
        private readonly int _TagNumber;
        private readonly IAsn1Factory _ValueFactory;

        public Asn1TaggedValueFactory(int tagNumber)
            : this(tagNumber, Asn1Factory<T>.Default) {
        }

        public Asn1TaggedValueFactory(int tagNumber, IAsn1Factory factory) {
            _TagNumber = tagNumber;
            _ValueFactory = factory;
        }

        public Asn1Object Create(Identifier identifier, BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate) {
            if(identifier.Class != IdentifierClass.ContextSpecific || identifier.Number != _TagNumber) return null;
            // Delegates to the throwing Read overload. The class check has already been done here,
            // and Read compares the tag number again.
            return Asn1TaggedValue<T>.Read(reader, _TagNumber, _ValueFactory);
        }
    }
}
