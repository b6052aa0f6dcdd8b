using System.Collections.Generic;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    /// <summary>
    /// Tag 4 is accepted both primitive and constructed, since octet strings may be split into
    /// nested segments.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 4)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 4)]
    public class Asn1OctetString : Asn1BitString, IAsn1DeferredContent, IAsn1ConstructedObject
    {
        private static readonly Identifier _PrimitiveIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 4);
        private static readonly Identifier _ConstructedIdentifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 4);

        /// <summary>
        /// Set only by the parameterless constructor; it marks an instance whose content will be
        /// filled in later by a stream reader.
        /// </summary>
        private readonly bool _IsWaitingForContent;

        public Asn1OctetString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : this(reader, mode, false)
        {
            // empty
        }

        /// <summary>
        /// Creates a new <see cref="Asn1OctetString"/> from an <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="mode"></param>
        /// <param name="supportsStreaming">
        /// True to support a decoding by a <see cref="Streaming.Asn1StreamReader"/>. False to support overflow
        /// prevention for primitive ASN.1 type only.
        /// </param>
        protected Asn1OctetString(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate, bool supportsStreaming = false)
            : base(reader,
                   // ReSharper disable once ImplicitlyCapturedClosure
                   binaryReader => new Asn1OctetString(reader, mode, supportsStreaming),
                   mode,
                   false,
                   supportsStreaming)
        {
            // empty
        }

        /// <summary>
        /// Creates a constructed <see cref="Asn1OctetString"/>.
        /// </summary>
        public Asn1OctetString(params Asn1OctetString[] items)
            : base(_ConstructedIdentifier, (IReadOnlyList<Asn1BitString>)items)
        {
            // empty
        }

        /// <summary>
        /// Creates a primitive <see cref="Asn1OctetString"/>.
        /// </summary>
        public Asn1OctetString(byte[] value)
            : base(_PrimitiveIdentifier, GetLength(value))
        {
            // A null array gives an empty primitive string with length zero instead of failing.
            if (value != null)
            {
                SetValue(value, 0, value.Length);
            }
        }

        /// <summary>
        /// Creates a primitive <see cref="Asn1OctetString"/>.
        /// </summary>
        public Asn1OctetString(byte[] value, int offset, int count)
            : base(_PrimitiveIdentifier, new Length(count))
        {
            // The declared length is count as given, so offset and count must describe a range
            // inside value.
            SetValue(value, offset, count);
        }

        /// <summary>
        /// Creates a constructed <see cref="Asn1OctetString"/> ready for decoding by <see cref="Streaming.Asn1StreamReader"/>.
        /// </summary>
        public Asn1OctetString()
            : base(_ConstructedIdentifier, new Length((int?)null))
        {
            _IsWaitingForContent = true;
        }

        bool IAsn1DeferredContent.IsWaitingForContent => _IsWaitingForContent;

        /// <summary>
        /// Keeps the declared length in step with the null handling in the byte array constructor.
        /// </summary>
        private static Length GetLength(byte[] value)
        {
            return new Length(value == null ? 0 : value.Length);
        }

        protected override Length? ExpectedLength => null;
    }
}
