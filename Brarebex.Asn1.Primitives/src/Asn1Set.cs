/*
 * Models the universal constructed tag-17 element (a SET), either built from a list of child
 * objects or parsed from a reader. Parsing wraps the reader in one bounded by the header's length
 * and pulls children one at a time until a stop test passes. Each child comes from a single
 * factory, or from the first of several factories that returns non-null, or else becomes an
 * Asn1UnknownObject. When the length is definite, reading stops once the bounded reader has no
 * more data. When it is indefinite, reading stops at a universal primitive tag-0 terminator, which
 * is consumed. Saving writes the children in order and adds a terminator only in the indefinite
 * case.
 */
namespace Brarebex.Asn1.Primitives {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 17)]
    public partial class Asn1Set : Asn1Object, IAsn1ConstructedObject
    {
        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 17);
        private static readonly Identifier _TerminatorIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 0);

        /// <summary>
        /// An array already implements IReadOnlyList&lt;Asn1Object&gt;, so this cast hands the same
        /// array to the list constructor.
        /// </summary>
        public Asn1Set(params Asn1Object[] items)
            : this(items as IReadOnlyList<Asn1Object>) {
        }

        public Asn1Set(IReadOnlyList<Asn1Object> items)
            : base(_Identifier, new Length(items.Any(x => x.IsIndefiniteForm) ? null : items.Sum(x => x.GetByteCount()))) {
            Items = items;
        }

        public Asn1Set(BinaryReader reader, IReadOnlyCollection<IAsn1Factory> factories, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode) {
            Items = ReadElements(reader, null, factories, this.Length);
        }

        public Asn1Set(BinaryReader reader, IAsn1Factory factory, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode) {
            Items = ReadElements(reader, factory, null, this.Length);
        }

        private static IReadOnlyList<Asn1Object> ReadElements(
            BinaryReader reader,
            IAsn1Factory singleFactory,
            IReadOnlyCollection<IAsn1Factory> multipleFactories,
            Length length)
        {
            using(var boundedReader = reader.CreateBoundedReader(length))
            {
                // Picks the end-of-contents test once, based on whether the header gave a definite
                // length.
                var hasAllDataBeenRead = length.Value != null
                    ? new Func<bool>(() => !boundedReader.HasData)
                    : () => {
                        var identifier = reader.PeekIdentifier();
                        // On a match, the terminator is read off the stream so the caller
                        // continues after the set; a non-matching identifier is only peeked and
                        // left for the element loop.
                        if(identifier == _TerminatorIdentifier) {
                            new Asn1Terminator(reader);
                            return true;
                        }
                        return false;
                    };
                
                // ToList runs the lazy iterator to completion here, so every element is read while
                // the bounded reader is still alive inside the using block.
                return ReadElementsInternal(reader, singleFactory, multipleFactories, hasAllDataBeenRead).ToList();
            }
        }

        private static IEnumerable<Asn1Object> ReadElementsInternal(
            BinaryReader reader,
            IAsn1Factory singleFactory,
            IReadOnlyCollection<IAsn1Factory> factories,
            Func<bool> hasAllDataBeenRead)
        {
            while(!hasAllDataBeenRead()) {
                Asn1Object item;
                var identifier = reader.PeekIdentifier();
                if(singleFactory != null) {
                    // An identifier the single factory does not recognise is still consumed, as an
                    // unknown object with identifier checks off, so the loop keeps moving.
                    item = singleFactory.Create(identifier, reader, Asn1IdentifierValidation.Validate) ?? new Asn1UnknownObject(reader, Asn1IdentifierValidation.Ignore);
                }
                else {
                    // Select and FirstOrDefault run lazily, so factories after the first non-null
                    // result are never called. This matters because Create consumes input from the
                    // reader.
                    item = factories
                        .Select(x => x.Create(identifier, reader, Asn1IdentifierValidation.Validate))
                        .FirstOrDefault(x => x != null)
                        ?? new Asn1UnknownObject(reader, Asn1IdentifierValidation.Ignore);
                }
                yield return item;
            }
        }

        /// <summary>
        /// A null expected length means no fixed content size is imposed on a set.
        /// </summary>
        protected override Length? ExpectedLength { get { return null; } }

        public IReadOnlyList<Asn1Object> Items { get; }

        protected override void SaveInternal(BinaryWriter writer) {
            foreach(var item in Items) {
                item.Save(writer);
            }
            // Indefinite-length content has no size in the header, so the terminator is the only
            // way a reader can find where it ends.
            if(this.Length.Value == null) {
                Asn1Terminator.Default.Save(writer);
            }
        }

        /// <summary>
        /// Reported as true even when Items is empty.
        /// </summary>
        bool IAsn1ConstructedObject.HasItems { get { return true; } }
        public sealed override Length Length { get { return base.Length; } }
        IReadOnlyList<Asn1Object> IAsn1ConstructedObject.Items { get { return Items; } }
    }
}
