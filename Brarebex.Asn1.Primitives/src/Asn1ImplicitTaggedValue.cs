/*
 * Wraps an ASN.1 value under a context-specific tag that takes the place of the value's own
 * identifier. The wrapper keeps the content's primitive or constructed form and its length, and
 * when saved it writes its own header followed by only the content's body. The static Read methods
 * check the next identifier for the context-specific class and the expected number, then let a
 * factory build the content. The throwing overloads turn a mismatch into an Asn1Exception.
 * Deferred-content and constructed-item queries are forwarded to the content.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    public static class Asn1ImplicitTaggedValue
    {
        public static Asn1ImplicitTaggedValue<T> Create<T>(byte taggedNumber, T value) where T : Asn1Object
            => new Asn1ImplicitTaggedValue<T>(taggedNumber, value);
    }

    public class Asn1ImplicitTaggedValue<T> : Asn1Object, IAsn1DeferredContent, IAsn1ConstructedObject where T : Asn1Object
    {
        /// <summary>
        /// The length comes from the content, so the header written by Save matches the body that
        /// SaveInternal writes.
        /// </summary>
        public Asn1ImplicitTaggedValue(byte taggedNumber, T content)
            : base(new Identifier(IdentifierClass.ContextSpecific, content.Identifier.Type, taggedNumber), content.Length)
        {
            Content = content;
        }

        protected override Length? ExpectedLength => default(Length?);


        protected override void SaveInternal(BinaryWriter writer)
        {
            // Writes the content's body without its own identifier and length. Asn1Object.Save has
            // already written the context-specific identifier and the copied length.
            Content.SaveBody(writer);
        }

        public T Content { get; }


        /// <summary>
        /// Reports waiting only when the content implements IAsn1DeferredContent and says it is
        /// waiting; any other content counts as complete.
        /// </summary>
        bool IAsn1DeferredContent.IsWaitingForContent => (Content as IAsn1DeferredContent)?.IsWaitingForContent == true;


        public static Asn1ImplicitTaggedValue<T> Read(BinaryReader reader, int tagNumber)
        {
            if (!Read(reader, tagNumber, Asn1Factory<T>.Default, out var result))
            {
                throw new Asn1Exception($"Invalid Identifier. Tagged value [{tagNumber}] was expected.");
            }

            return result;
        }


        public static Asn1ImplicitTaggedValue<T> Read(BinaryReader reader, int tagNumber, IAsn1Factory factory)
        {
            if (!Read(reader, tagNumber, factory, out var result))
            {
                throw new Asn1Exception($"Invalid Identifier. Tagged value [{tagNumber}] was expected.");
            }

            return result;
        }


        public static bool Read(BinaryReader reader, int tagNumber, out Asn1ImplicitTaggedValue<T> asn1Obj)
        {
            return Read(reader, tagNumber, Asn1Factory<T>.Default, out asn1Obj);
        }


        /// <summary>
        /// Both the context-specific class and the tag number are compared. The content is built with validation
        /// ignored, because its identifier is the context tag and not its universal one.
        /// </summary>
        public static bool Read(BinaryReader reader, int tagNumber, IAsn1Factory factory, out Asn1ImplicitTaggedValue<T> asn1Obj)
        {
            var id = reader.PeekIdentifier();

            asn1Obj = null;

            // On a class or number mismatch the method returns false without calling the factory,
            // and asn1Obj stays null.
            if (id.Class != IdentifierClass.ContextSpecific || id.Number != tagNumber)
                return false;

            // The cast throws InvalidCastException if the factory returns an object that is not a
            // T.
            var content = (T)factory.Create(id, reader, Asn1IdentifierValidation.Ignore);

            asn1Obj = new Asn1ImplicitTaggedValue<T>((byte)tagNumber, content);

            return true;
        }

        /// <summary>
        /// Null when the content is not a constructed object, whereas HasItems below falls back to
        /// false.
        /// </summary>
        IReadOnlyList<Asn1Object> IAsn1ConstructedObject.Items => (Content as IAsn1ConstructedObject)?.Items;


        bool IAsn1ConstructedObject.HasItems => (Content as IAsn1ConstructedObject)?.HasItems == true;
    }
}
