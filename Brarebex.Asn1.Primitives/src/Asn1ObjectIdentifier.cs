/*
 * Represents an ASN.1 universal primitive tag 6 value holding an OidSlim. The value is either
 * given directly or decoded from the content bytes of a BinaryReader. On save, it is written back
 * as the OidSlim's byte array.
 */
using System.Diagnostics;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 6)]
    [DebuggerDisplay("{Value}")]
    public class Asn1ObjectIdentifier : Asn1Object
    {
        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 6);

        public Asn1ObjectIdentifier(OidSlim identifier)
            : this(identifier, _Identifier)
        {
            // empty
        }

        public Asn1ObjectIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : this(reader, false, mode)
        {
            // empty
        }

        /// <summary>
        /// Lets a subclass supply its own identifier; the length comes from the OID's encoded
        /// length, so the header matches the bytes SaveInternal writes.
        /// </summary>
        protected Asn1ObjectIdentifier(OidSlim oid, Identifier identifier)
            : base(identifier, new Length(oid.EncodedLength))
        {
            Value = oid;
        }

        /// <summary>
        /// Decodes an ASN.1 ObjectIdentifier from a base 128 formatted bytes.
        /// </summary>
        protected Asn1ObjectIdentifier(BinaryReader reader, bool isRelative, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            // The base constructor has already consumed the identifier and length; exactly Length
            // bytes are read, or zero when the length is null.
            var buffer = reader.ReadBytes(Length.Value.GetValueOrDefault());
            // isRelative tells OidSlim whether the bytes form a full or a relative identifier.
            Value = new OidSlim(buffer, isRelative);
        }

        public OidSlim Value { get; }

        public OidSlim ToOidSlim()
        {
            return Value;
        }

        public static implicit operator OidSlim(Asn1ObjectIdentifier instance)
        {
            return instance.ToOidSlim();
        }

        /// <summary>
        /// Null means no fixed content length is enforced, since OIDs vary in size.
        /// </summary>
        protected override Length? ExpectedLength => null;

        protected override void SaveInternal(BinaryWriter writer)
        {
            // Writes only the content bytes from OidSlim's byte array conversion.
            writer.Write((byte[])Value);
        }
    }
}
