/*
 * Base for the ASN.1 value types: it holds the identifier and length header and writes it out,
 * followed by a body that each subclass supplies. Decoding constructors read the identifier and
 * then the length from the reader. In Validate mode, they check both against the concrete type's
 * identifier attributes and its ExpectedLength. Save(), Save(Stream) and Save(BinaryWriter) write
 * the identifier, the length and then SaveBody, which calls SaveInternal. GetByteCount produces
 * the same output only to measure it.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Brarebex.Asn1.Primitives
{
    public abstract class Asn1Object
    {
        protected abstract Length? ExpectedLength { get; }

        protected abstract void SaveInternal(BinaryWriter writer);


        protected Asn1Object()
        {
        }


        protected Asn1Object(Identifier identifier, Length length)
        {
            Identifier = identifier;
            Length = length;
        }


        protected Asn1Object(BinaryReader reader, Asn1IdentifierValidation mode)
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            // The identifier precedes the length on the wire, so this order is required. The body
            // is left in the reader for the subclass constructor to consume.
            Identifier = new Identifier(reader);
            Length = new Length(reader);

            if (mode == Asn1IdentifierValidation.Validate)
            {
                // Runs inside the base constructor, before subclass constructors set their fields,
                // and uses GetType(), so it checks the most derived class. ExpectedLength
                // overrides must therefore not depend on instance state.
                EnsureType();
            }
        }


        public virtual Identifier Identifier { get; }


        public virtual Length Length { get; }


        public Boolean IsIndefiniteForm => Length.Value == null;


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void EnsureType()
        {
            var expectedIdentifier = Asn1IdentifierAttribute.GetIdentifiers(GetType());
            // A type with no identifier attributes accepts any identifier.
            if (expectedIdentifier.Count > 0 && !expectedIdentifier.Contains(Identifier))
                ThrowInvalidIdentifierException(Identifier);

            // Only applies when the subclass declares a fixed length. Asn1Null declares 0, so a
            // NULL with length 1 throws.
            if (ExpectedLength != null && ExpectedLength != Length)
                ThrowInvalidLengthException();
        }


        private static void ThrowInvalidLengthException()
        {
            throw new Asn1Exception("Invalid Length found");
        }


        private static void ThrowInvalidIdentifierException(Identifier identifier)
        {
            throw new Asn1Exception($"Invalid Identifier '{identifier}' found");
        }


        public int? GetByteCount()
        {
            // An indefinite length gives no fixed size, so no measurement is attempted.
            if (IsIndefiniteForm)
                return null;

            using (var measureStream = new MeasureSizeStream())
            {
                Save(measureStream);

                return (int)measureStream.Length;
            }
        }


        public byte[] Save()
        {
            using (var target = new MemoryStream())
            {
                Save(target);
                return target.ToArray();
            }
        }


        public void Save(Stream output)
        {
            if (output == null)
            {
                throw new ArgumentNullException("output");
            }

            // The writer is flushed but not disposed, so the caller's stream stays open.
            var writer = new BinaryWriter(output);

            Save(writer);

            writer.Flush();
        }


        public void Save(BinaryWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            Identifier.Save(writer);
            Length.Save(writer);
            SaveBody(writer);
        }


        /// <summary>
        /// Writes only the content bytes. Asn1ImplicitTaggedValue uses this to put a value's body
        /// under its own header.
        /// </summary>
        public void SaveBody(BinaryWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            SaveInternal(writer);
        }
    }
}
