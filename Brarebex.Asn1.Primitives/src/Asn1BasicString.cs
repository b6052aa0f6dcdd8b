/*
 * Base for ASN.1 character strings whose text is either one primitive value encoded with a given
 * Encoding or a constructed list of child strings of the same kind. Objects can be built from a
 * string, built from children, or read from a BinaryReader. When reading, the primitive form
 * decodes its bytes directly and the constructed form reads each child through a supplied
 * delegate. Value joins the children's text in order, and SaveInternal writes either the encoded
 * bytes or each child's full encoding.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace Brarebex.Asn1.Primitives
{
    public abstract class Asn1BasicString : Asn1Object, IAsn1ConstructedObject
    {
        private readonly Encoding _Encoding;
        private string _Value;
        private readonly IReadOnlyList<Asn1BasicString> _Items;

        IReadOnlyList<Asn1Object> IAsn1ConstructedObject.Items => _Items;
        bool IAsn1ConstructedObject.HasItems => Identifier.Type == IdentifierType.Constructed;

        protected Asn1BasicString(string value, Identifier identifier, Encoding encoding)
            : base(identifier, GetLength(value, encoding))
        {
            Value = value;
            _Encoding = encoding;
        }

        private static Length GetLength(string value, Encoding encoding)
        {
            if (encoding == null) throw new ArgumentNullException(nameof(encoding));

            // Null or empty text gives length 0; otherwise the encoded byte count, e.g. "AB" in
            // big-endian UTF-16 is 4 bytes.
            return new Length(string.IsNullOrEmpty(value) ? 0 : (int?)encoding.GetByteCount(value));
        }

        protected Asn1BasicString(IReadOnlyList<Asn1BasicString> childItems, Identifier identifier, Encoding encoding)
            : base(identifier, new Length(childItems == null ? 0 : (int?)childItems.Sum(x => x.GetByteCount())))
        {
            _Encoding = encoding;
            _Items = childItems;
        }

        protected Asn1BasicString(BinaryReader reader, Encoding encoding, Func<BinaryReader, Asn1BasicString> readChild, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            _Encoding = encoding;
            _Items = ReadElements(reader, readChild);
        }

        private List<Asn1BasicString> ReadElements(BinaryReader reader, Func<BinaryReader, Asn1BasicString> readChild)
        {
            if (readChild == null) throw new ArgumentNullException(nameof(readChild));

            if (Identifier.Type == IdentifierType.Constructed)
            {
                // ReadElementsInternal never stops by itself, so the number of children read is
                // bounded only by ReadElements and this object's Length.
                return reader.ReadElements(Length, binaryReader => ReadElementsInternal(binaryReader, readChild)).ToList();
            }
            else
            {
                // A missing length reads 0 bytes and yields an empty string; returning null leaves
                // _Items null for the primitive form.
                var buffer = reader.ReadBytes(Length.Value.GetValueOrDefault());
                _Value = _Encoding.GetString(buffer);
                return null;
            }
        }

        private static IEnumerable<Asn1BasicString> ReadElementsInternal(BinaryReader binaryReader, Func<BinaryReader, Asn1BasicString> readChild)
        {
            while (true)
            {
                yield return readChild(binaryReader);
            }
        }

        protected override Length? ExpectedLength => null;

        public string Value
        {
            // Constructed text concatenates the children in order, recursing through nested ones:
            // children "ab" and "cd" give "abcd".
            get { if (Identifier.Type == IdentifierType.Primitive) return _Value; else return string.Concat(_Items.Cast<Asn1BasicString>().Select(x => x.Value)); }
            private set => _Value = value;
        }

        protected override void SaveInternal(BinaryWriter writer)
        {
            switch (Identifier.Type)
            {
                case IdentifierType.Primitive:
                    // Writes nothing for empty text, which matches the length of 0 that GetLength
                    // gave it.
                    if (string.IsNullOrEmpty(_Value)) return;

                    var buffer = _Encoding.GetBytes(_Value);
                    writer.Write(buffer);
                    break;
                case IdentifierType.Constructed:
                    if (_Items == null) return;

                    foreach (var item in _Items)
                    {
                        // Each child writes its own identifier, length and body, not only its
                        // text.
                        item.Save(writer);
                    }
                    break;
                default:
                    Debug.Fail("Unknown IdentifierType");
                    break;
            }
        }
    }
}
