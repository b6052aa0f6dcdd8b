/*
 * Holds an element whose type no factory recognised, keeping it in a form that can be saved again
 * without interpreting it. With a definite length, the content is kept as raw bytes. With an
 * indefinite length, the content is kept as a series of nested unknown objects. Saving writes
 * either the raw bytes or each nested item followed by a terminator. Identifier validation is off
 * by default, because any tag may arrive here.
 */
namespace Brarebex.Asn1.Primitives
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class Asn1UnknownObject : Asn1Object {
        private readonly byte[] _RawData;
        // Indefinite length
        private readonly IEnumerable<Asn1UnknownObject> _RawItems;

        public Asn1UnknownObject(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Ignore)
            : base(reader, mode) {
            if(reader == null) throw new ArgumentNullException(nameof(reader));

            if(Length.Value != null) {
                // The length is known to be non-null here, so GetValueOrDefault simply returns it.
                _RawData = reader.ReadBytes(this.Length.Value.GetValueOrDefault());
                return;
            }

            _RawItems = reader.ReadElements(Length, ReadElements);
        }

        /// <summary>
        /// The sequence never ends on its own; each step parses one more nested unknown object with
        /// validation off.
        /// </summary>
        private static IEnumerable<Asn1UnknownObject> ReadElements(BinaryReader reader) {
            while(true) yield return new Asn1UnknownObject(reader, Asn1IdentifierValidation.Ignore);
        }

        protected override Length? ExpectedLength { get { return null; } }

        protected override void SaveInternal(BinaryWriter writer) {
            if(_RawData != null) {
                writer.Write(_RawData);
                return;
            }

            foreach(var item in _RawItems) {
                item.Save(writer);
            }
            // Closes indefinite-length content so a reader can find where this element ends.
            if(this.Length.Value == null) {
                Asn1Terminator.Default.Save(writer);
            }
        }

        /// <summary>
        /// The length comes from the array, so five raw bytes give a definite length of 5.
        /// </summary>
        public Asn1UnknownObject(Identifier identifier, byte[] rawData)
            : base(identifier, new Length(rawData.Length)) {
            _RawData = rawData;
        }
    }
}
