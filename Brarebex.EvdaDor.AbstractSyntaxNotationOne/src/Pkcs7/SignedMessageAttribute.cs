/*
 * Defines a base for raw ASN.1 attribute values, which are either parsed from a reader or built
 * from an object identifier and raw bytes. Built values are written under a context-specific,
 * primitive tag 0 header whose length equals the byte count.
 */
using System.IO;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs7
{
    public abstract class SignedMessageAttribute: Asn1Object
    {
        private readonly byte[] _RawData;

        protected SignedMessageAttribute(BinaryReader reader, Asn1IdentifierValidation mode) : base(reader, mode)
        {
        }

        /// <summary>
        /// The header is fixed here from rawData's length, so a null rawData throws before the
        /// constructor body runs.
        /// </summary>
        protected SignedMessageAttribute(Oid objectIdentifier, byte[] rawData) : base(new Identifier(IdentifierClass.ContextSpecific, IdentifierType.Primitive, 0), new Length(rawData.Length))
        {
            _RawData = rawData;
            Oid      = objectIdentifier;
        }

        public Oid Oid { get; }


        /// <summary>
        /// Objects parsed from a reader keep _RawData null and report no expected length; built
        /// objects report their byte count, so 5 bytes gives a length of 5.
        /// </summary>
        protected override Length? ExpectedLength => _RawData == null
                                                         ? (Length?) null
                                                         : new Length(_RawData.Length);


        protected override void SaveInternal(BinaryWriter writer)
        {
            // The length is carried by the header, so only the bytes are written, and empty data
            // writes nothing.
            if (_RawData.Length != 0)
            {
                writer.Write(_RawData);
            }
        }
    }


    public static class SignedMessageAttributeFactory
    {
        public static SignedMessageAttribute Read(BinaryReader reader)
        {
            return null;
        }
    }
}
