/*
 * Represents the ASN.1 INTEGER type (universal tag 2) as a BigInteger. .NET holds the value as
 * little-endian two's complement, while the encoded form is big-endian, so bytes are reversed both
 * when reading the body and when saving it. The int, long, byte and big-endian byte-array
 * constructors all end in the BigInteger constructor, which sets the length from the value's byte
 * count.
 */
using System;
using System.IO;
using System.Numerics;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 2)]
    public class Asn1Integer : Asn1Object
    {
        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 2);


        /// <summary>
        /// The length is ToByteArray's count, the minimal two's-complement size. So 128 takes two
        /// bytes (00 80) and -128 takes one (80), matching what SaveInternal writes.
        /// </summary>
        public Asn1Integer(BigInteger value)
            : this(value, _Identifier, new Length(value.ToByteArray().Length))
        {
        }


        protected Asn1Integer(BigInteger value, Identifier identifier, Length length)
            : base(identifier, length)
        {
            Value = value;
        }

        public Asn1Integer(byte[] value)
            : this(CreateInteger(value))
        {
        }


        public Asn1Integer(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
        : base(reader, mode)
        {
            // With no length value (indefinite form) zero bytes are read, which gives a value of
            // zero.
            var rawValue = reader.ReadBytes(Length.Value.GetValueOrDefault());

            // Wire bytes are big-endian, so FF 80 becomes 80 FF, which BigInteger reads as -128.
            Array.Reverse(rawValue);

            Value = new BigInteger(rawValue);
        }


        public Asn1Integer(int value)
            : this(new BigInteger(value))
        {
        }


        public Asn1Integer(long value)
            : this(new BigInteger(value))
        {
        }


        public Asn1Integer(byte value)
            : this(new BigInteger((int)value))
        {
        }


        public BigInteger Value { get; }


        /// <summary>
        /// Returns a fresh big-endian copy on each call.
        /// </summary>
        public byte[] GetRawValue()
        {
            var value = Value.ToByteArray();
            Array.Reverse(value);
            return value;
        }

        protected override Length? ExpectedLength => default(Length?);


        /// <summary>
        /// Reverses the big-endian input into a new array and leaves the caller's array untouched.
        /// An empty array yields zero.
        /// </summary>
        private static BigInteger CreateInteger(byte[] value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            var littleEndian = new byte[value.Length];
            for (var i = 0; i < value.Length; ++i)
            {
                littleEndian[littleEndian.Length - 1 - i] = value[i];
            }
            return new BigInteger(littleEndian);
        }


        protected override void SaveInternal(BinaryWriter writer)
        {
            var value = Value.ToByteArray();
            Array.Reverse(value);

            writer.Write(value);
        }
    }
}
