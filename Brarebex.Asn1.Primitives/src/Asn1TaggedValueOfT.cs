/*
 * An explicitly tagged value: a context-specific constructed element whose content is exactly one
 * inner object of type T. When built in code, its length is the inner object's encoded size. When
 * read, the base constructor parses the header, the factory builds the inner object, and a
 * trailing terminator is consumed if the length was indefinite. The static Read helpers peek at
 * the next identifier and construct only when its tag number matches. The bool forms report a
 * mismatch, and the other forms throw Asn1Exception.
 */
namespace Brarebex.Asn1.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public sealed class Asn1TaggedValue<T> : Asn1Object, IAsn1TaggedValue, IAsn1ConstructedObject where T : Asn1Object
    {
        public Asn1TaggedValue(byte tagNumber, T value) : 
            base(new Identifier(IdentifierClass.ContextSpecific, IdentifierType.Constructed, tagNumber), new Length(value.GetByteCount())) {
                this.Value = value;
        }

        public Asn1TaggedValue(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : this(reader, Asn1Factory<T>.Default, mode) {
        }

        public Asn1TaggedValue(BinaryReader reader, IAsn1Factory factory, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode) {
            if(factory == null) {
                throw new ArgumentNullException(nameof(factory));
            }
            // With an empty body there is nothing to parse, so Value is left null.
            if(this.Length.Value == 0) {
                return;
            }
            
            var identifier = reader.PeekIdentifier();
            // If the factory returns an object of another type, the cast throws
            // InvalidCastException; if it returns null, Value ends up null.
            Value = (T)factory.Create(identifier, reader, mode);

            // Indefinite-length content ends with a terminator, which is read here so the stream
            // is positioned after the wrapper.
            if(this.Length.Value == null) {
                new Asn1Terminator(reader);
            }
        }

        public T Value { get; }

        protected override Length? ExpectedLength { get { return null; } }
        public int TagNumber { get { return this.Identifier.Number; } }
        Asn1Object IAsn1TaggedValue.Value { get { return Value; } }

        protected override void SaveInternal(BinaryWriter writer) {
            // The content is only the inner object's own full encoding.
            Value.Save(writer);
        }

        public static Asn1TaggedValue<T> Read(BinaryReader reader, int tagNumber) {
            Asn1TaggedValue<T> result;
            if(!Read(reader, tagNumber, Asn1Factory<T>.Default, out result)) {
                throw new Asn1Exception($"Invalid Identifier. Tagged value [{tagNumber}] was expected.");
            }
            return result;
        }

        public static Asn1TaggedValue<T> Read(BinaryReader reader, int tagNumber, IAsn1Factory factory) {
            Asn1TaggedValue<T> result;
            if(!Read(reader, tagNumber, factory, out result)) {
                throw new Asn1Exception($"Invalid Identifier. Tagged value [{tagNumber}] was expected.");
            }
            return result;
        }

        public static bool Read(BinaryReader reader, int tagNumber, out Asn1TaggedValue<T> asn1Obj) {
            return Read(reader, tagNumber, Asn1Factory<T>.Default, out asn1Obj);
        }

        public static bool Read(BinaryReader reader, int tagNumber, IAsn1Factory factory, out Asn1TaggedValue<T> asn1Obj) {
            // The identifier is only peeked, so on a mismatch the reader position stays unchanged.
            var identifier = reader.PeekIdentifier();
            
            asn1Obj = null;
            // Only the tag number is compared here. On a mismatch the method returns false and
            // asn1Obj stays null.
            if(identifier.Number != tagNumber) {
                return false;
            }

            asn1Obj = new Asn1TaggedValue<T>(reader, factory);

            return true;
        }

        IReadOnlyList<Asn1Object> IAsn1ConstructedObject.Items {
            get {
                // A new one-element list is allocated on every access.
                return new List<Asn1Object> { Value };
            }
        }

        bool IAsn1ConstructedObject.HasItems { get { return true; } }
    }
}
