/*
 * An octet string type registered for both the primitive and the constructed form of tag 4,
 * exposing its content as a Stream. Its reader constructor passes true as an extra argument to the
 * Asn1OctetString reader constructor. Every other constructor forwards its arguments to the base
 * unchanged.
 */
namespace Brarebex.Asn1.Primitives {
    using System.IO;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 4)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 4)]
    public class Asn1StreamingOctetString : Asn1OctetString
    {
        public Asn1StreamingOctetString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode, true)
        {
        }

        public Asn1StreamingOctetString()
        {
        }

        public Asn1StreamingOctetString(params Asn1OctetString[] items)
            : base(items)
        {
        }

        public Asn1StreamingOctetString(byte[] value)
            : base(value)
        {
        }

        public Asn1StreamingOctetString(byte[] value, int offset, int count)
            : base(value, offset, count)
        {
        }

        /// <summary>
        /// Returns whatever stream the base class builds for the value.
        /// </summary>
        public Stream GetValueAsStream() {
            return this.GetValueAsStreamInternal();
        }
    }
}
