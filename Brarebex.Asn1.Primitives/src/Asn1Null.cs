/*
 * Represents the ASN.1 NULL type (universal tag 5), whose body is empty. One shared Default
 * instance is used for encoding, and the reading constructor consumes only the header.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 5)]
    public class Asn1Null : Asn1Object
    {
        public Asn1Null(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }


        public static Asn1Null Default { get; } = new Asn1Null();


        private Asn1Null()
            : base(new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 5), new Length(0))
        {
        }



        /// <summary>
        /// A validated read rejects any NULL whose length is not zero.
        /// </summary>
        protected override Length? ExpectedLength => new Length(0);


        protected override void SaveInternal(BinaryWriter writer)
        {
            // Do nothing
        }
    }
}
