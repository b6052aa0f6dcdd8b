/*
 * Represents an ASN.1 BIT STRING (universal tag 3) in either of two forms. The primitive form's
 * content is one unused-bits byte followed by the bit bytes. The constructed form's content is a
 * list of child bit strings. A primitive instance keeps its bytes either as a window into an
 * in-memory array or, when read with streaming, as an offset and count into the source stream that
 * are read back when needed. GetValue, HexValue, GetValueAsStreamInternal and SaveInternal branch
 * on the identifier type; for constructed strings they recurse into the children in order,
 * concatenating their bytes or writing them out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 3)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 3)]
    public class Asn1BitString : Asn1Object, IAsn1ConstructedObject
    {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 3);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 3);

        /// <summary>
        /// _Count and _Offset describe the value bytes, which live either in _Value or in _Stream.
        /// When _Value is set they index into the array. When only _Stream is set, _Offset is an
        /// absolute stream position.
        /// </summary>
        private int _Count;
        private int _Offset;
        private Stream _Stream;
        private byte[] _Value;
        /// <summary>
        /// Null for a primitive string; holds the child strings, in order, for a constructed one.
        /// </summary>
        private readonly IReadOnlyList<Asn1BitString> _Items;

        IReadOnlyList<Asn1Object> IAsn1ConstructedObject.Items => _Items;

        /// <summary>
        /// Depends only on the identifier, so a constructed string reports items even when its list
        /// is empty.
        /// </summary>
        bool IAsn1ConstructedObject.HasItems => Identifier.Type == IdentifierType.Constructed;

        public Asn1BitString(byte unusedTailingBits, byte[] value) :
            base(_PrimitiveIdentifier, GetLength(value))
        {
            // The unused-bits count must fit in one byte's worth of bits, so it can only range
            // from zero to seven.
            if (unusedTailingBits > 7)
                throw new ArgumentException("unusedTailingBits shall be in the range zero to seven");

            UnusedTailingBits = unusedTailingBits;
            _Value = value ?? new byte[0];
            _Offset = 0;
            _Count = _Value.Length;

            if (unusedTailingBits > 0)
            {
                // The mask clears the unused low-order bits of the last byte in the caller's own
                // array, since _Value refers to that array rather than a copy. For example, with 3
                // unused bits the mask is 0xFF << 3 cast to a byte, which is 0xF8, so a last byte
                // of 0xAB becomes 0xA8.
                ref byte b = ref _Value[_Value.Length - 1];
                byte mask = (byte)(0xFF << UnusedTailingBits);
                b &= mask;
            }
        }

        public Asn1BitString(IReadOnlyList<Asn1BitString> childItems) :
            this(_ConstructedIdentifier, childItems)
        {
        }

        protected Asn1BitString(Identifier identifier, IReadOnlyList<Asn1BitString> childItems) :
            base(identifier, new Length(childItems == null ? 0 : childItems.Sum(x => x.GetByteCount())))
        {
            _Items = childItems ?? throw new ArgumentNullException(nameof(childItems));
        }

        public Asn1BitString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate, bool supportsStreaming = false) :
            base(reader, mode)
        {
            // A primitive encoding is read with unused-bits handling switched on.
            _Items = ReadElements(reader, (obj, r) => ReadPrimitiveData(obj, r, true, supportsStreaming),
                (binaryReader) => new Asn1BitString(reader));
            if (Identifier.Type == IdentifierType.Constructed)
            {
                // For a constructed string, the last child's unused-bits count stands for the
                // whole string, because only the final segment can end with partial bits.
                Asn1BitString e = _Items?.OfType<Asn1BitString>().LastOrDefault();
                UnusedTailingBits = e?.UnusedTailingBits;
            }
        }

        protected Asn1BitString(Identifier identifier, Length length) :
            base(identifier, length)
        {
        }

        protected Asn1BitString(BinaryReader reader, Func<BinaryReader, Asn1BitString> readChild, Asn1IdentifierValidation mode,
            bool removeTrailingBits = true, bool supportsStreaming = false) :
            base(reader, mode)
        {
            _Items = ReadElements(reader,
                (o, binaryReader) => ReadPrimitiveData(o, binaryReader, removeTrailingBits, supportsStreaming),
                readChild);
        }

        private List<Asn1BitString> ReadElements(BinaryReader reader,
            Action<Asn1BitString, BinaryReader> readData,
            Func<BinaryReader, Asn1BitString> readChild)
        {
            if (readData == null)
                throw new ArgumentNullException(nameof(readData));
            if (readChild == null)
                throw new ArgumentNullException(nameof(readChild));
            // The constructed branch returns a list of children. The primitive branch fills this
            // object's value fields through readData and returns null, so _Items stays null.
            if (Identifier.Type == IdentifierType.Constructed)
            {
                return reader.ReadElements(Length, binaryReader => ReadElementsInternal(binaryReader, readChild)).ToList();
            }
            else
            {
                readData(this, reader);
                return null;
            }
        }

        private static IEnumerable<Asn1BitString> ReadElementsInternal(BinaryReader binaryReader, Func<BinaryReader, Asn1BitString> readChild)
        {
            // This sequence never ends by itself, so the code enumerating it must decide how many
            // children to take.
            while (true)
            {
                yield return readChild(binaryReader);
            }
            // ReSharper disable once IteratorNeverReturns
        }

        /// <summary>
        /// Returning null means no fixed content length is required for this type.
        /// </summary>
        protected override Length? ExpectedLength => null;

        public byte? UnusedTailingBits { get; private set; }

        public string HexValue
        {
            get
            {
                string hex = "";
                byte[] bx = GetValue();
                if (bx != null && bx.Length > 0)
                {
                    hex += ToHexString(bx);
                }
                else
                    hex += "00";

                return hex;
            }
        }

        private static Length GetLength(byte[] value)
        {
            // One extra byte is counted for the unused-bits prefix, so a 4-byte value has a
            // content length of 5.
            return new Length((value?.Length ?? 0) + 1);
        }

        private static void ReadPrimitiveData(Asn1BitString obj, BinaryReader reader, bool removeTrailingBits, bool supportsStreaming)
        {
            // An indefinite length has no value here and is treated as zero content bytes.
            int length = obj.Length.Value ?? 0;

            if (removeTrailingBits)
            {
                // The first content byte is the unused-bits count. For example, with a length of
                // 5, one byte is read here and the remaining 4 are the value.
                if (length > 0)
                    obj.UnusedTailingBits = reader.ReadByte();

                if (supportsStreaming)
                {
                    obj._Value = null;
                    // In streaming mode only the position and count are recorded, and the stream
                    // is advanced past the bytes so the next element can be read.
                    obj._Offset = (int)reader.BaseStream.Position;
                    obj._Stream = reader.BaseStream;
                    obj._Count = length - 1;
                    if (length > 1)
                        reader.BaseStream.Seek(length - 1, SeekOrigin.Current);
                }
                else
                {
                    // With one content byte or fewer there are no value bytes, so _Value keeps its
                    // previous value, null after reading. GetValue then returns an empty array.
                    if (length > 1)
                    {
                        obj._Value = reader.ReadBytes(length - 1);
                        obj._Offset = 0;
                        obj._Count = length - 1;
                    }
                    obj._Stream = null;
                }
            }
            else
            {
                if (supportsStreaming)
                {
                    obj._Value = null;
                    obj._Offset = (int)reader.BaseStream.Position;
                    obj._Stream = reader.BaseStream;
                    obj._Count = length;
                    if (length > 0)
                        reader.BaseStream.Seek(length, SeekOrigin.Current);
                }
                else
                {
                    if (length > 0)
                    {
                        obj._Value = reader.ReadBytes(length);
                        obj._Offset = 0;
                        obj._Count = length;
                    }
                    obj._Stream = null;
                }
            }
        }

        /// <summary>
        /// Replaces the value window only. Length and UnusedTailingBits are left unchanged.
        /// </summary>
        protected void SetValue(byte[] value, int offset, int count)
        {
            _Count = count;
            _Offset = offset;
            _Value = value;
        }

        public byte[] GetValue()
        {
            if (Identifier.Type == IdentifierType.Primitive)
            {
                if (_Value != null)
                {
                    // A copy is made only when the window is smaller than the array. Otherwise the
                    // internal array itself is returned, so changes made by the caller alter this
                    // object.
                    if (_Offset > 0 || _Count < _Value.Length)
                    {
                        byte[] bx = new byte[_Count];
                        Buffer.BlockCopy(_Value, _Offset, bx, 0, _Count);
                        return bx;
                    }
                    else
                        return _Value;
                }
                else if (_Stream != null)
                {
                    byte[] bx = new byte[_Count];
                    // Reading moves the shared source stream's position to the stored offset. Any
                    // other reader of that stream sees the changed position.
                    _Stream.Seek(_Offset, SeekOrigin.Begin);
                    _Stream.Read(bx, 0, _Count);
                    return bx;
                }
                else
                    return new byte[0];
            }
            else
            {
                // The children's value bytes are joined end to end. Their individual unused-bits
                // counts are not included.
                var items = _Items.Select(x => x.GetValue()).ToArray();
                var buffer = new byte[items.Sum(x => x.Length)];
                int offset = 0;
                foreach (byte[] bx in items)
                {
                    Array.Copy(bx, 0, buffer, offset, bx.Length);
                    offset += bx.Length;
                }
                return buffer;
            }
        }

        protected Stream GetValueAsStreamInternal()
        {
            // Children become one chunked stream in order. An array value goes through GetValue,
            // so only the window is exposed. Otherwise a bounded view over the source stream is
            // returned.
            if (_Items?.Count > 0)
                return new ChunkedStream(_Items.Select(x => x.GetValueAsStreamInternal()));
            else if (_Value != null)
                return new MemoryStream(GetValue());
            else
                return new BoundedStream(_Stream, _Offset, _Count);
        }

        protected override void SaveInternal(BinaryWriter writer)
        {
            if (Identifier.Type == IdentifierType.Primitive)
            {
                // The unused-bits byte is written only when it is known. A string read with an
                // empty primitive content has none.
                if (UnusedTailingBits.HasValue)
                    writer.Write(UnusedTailingBits.Value);

                if (_Value != null && _Count > 0)
                {
                    writer.Write(_Value, _Offset, _Count);
                }
                else if (_Stream != null && _Count > 0)
                {
                    var buffer = new byte[_Count];
                    _Stream.Seek(_Offset, SeekOrigin.Begin);
                    _Stream.Read(buffer, 0, _Count);
                    writer.Write(buffer, 0, _Count);
                }
            }
            else
            {
                if (_Items == null)
                    return;

                foreach (var item in _Items)
                {
                    item.Save(writer);
                }
            }
            // An indefinite-length encoding must be closed by an end-of-contents terminator after
            // the content.
            if (Length.Value == null)
                Asn1Terminator.Default.Save(writer);
        }

        private static string ToHexString(IEnumerable<byte> buffer)
        {
            StringBuilder sb = new StringBuilder();
            // Invariant culture with X2 formatting always gives two uppercase hex digits per byte.
            foreach (byte b in buffer)
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0:X2}", b);
            return sb.ToString();
        }
    }
}
