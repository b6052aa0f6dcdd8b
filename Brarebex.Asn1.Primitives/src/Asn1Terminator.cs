/*
 * The zero-length universal primitive tag-0 element that ends indefinite-length content. Readers
 * consume it with the reader constructor. Writers save the shared Default instance, for example in
 * Asn1Set and Asn1UnknownObject.
 */
namespace Brarebex.Asn1.Primitives
{
    using System.IO;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 0)]
    public class Asn1Terminator : Asn1Object
    {
        public static readonly Asn1Terminator Default = new Asn1Terminator();

        public Asn1Terminator(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }
        
        private Asn1Terminator()
            : base(new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 0), new Length(0))
        {
        }

        /// <summary>
        /// Declares zero as the only content length this element may have.
        /// </summary>
        protected override Length? ExpectedLength { get { return new Length(0); } }

        /// <summary>
        /// A terminator has no content, so its encoding is just its identifier and its zero length.
        /// </summary>
        protected override void SaveInternal(BinaryWriter writer) {
        }
    }
}
