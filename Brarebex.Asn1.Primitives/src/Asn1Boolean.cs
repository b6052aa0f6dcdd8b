/*
 * Universal tag-1 boolean with a fixed one-byte content length, read from a single byte and
 * written back as one byte.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 1)]
    public class Asn1Boolean : Asn1Object
    {
        public Asn1Boolean(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            // Any nonzero byte counts as true.
            Value = reader.ReadByte() != 0;
        }

        public Asn1Boolean(bool value)
            : base(_Identifier, _ExpectedLength)
        {
            Value = value;
        }

        public bool Value { get; }
        protected override Length? ExpectedLength => _ExpectedLength;

        protected override void SaveInternal(BinaryWriter writer)
            => writer.Write((byte)(Value ? 0xFF : 0));

        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 1);
        private static readonly Length _ExpectedLength = new Length(1);
        /// <summary>
        /// Shared instances for the two possible values.
        /// </summary>
        public static readonly Asn1Boolean True = new Asn1Boolean(true);
        public static readonly Asn1Boolean False = new Asn1Boolean(false);
    }
}
