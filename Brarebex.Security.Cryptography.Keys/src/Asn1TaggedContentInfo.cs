/*
 * Reads a sequence holding a body part id followed by a content info, and exposes both.
 */
using System;
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// A CMC body part holding a content info.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1TaggedContentInfo : Asn1Sequence
    {
        private readonly Lazy<int> _BodyPartId;

        public Asn1TaggedContentInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            // Registered before the content info because the id comes first in the sequence.
            // BodyPartId reads it through Lazy.Value.
            _BodyPartId = RegisterInt32();
            ContentInfo = Register(r => new CmsContentInfo(r));
            Freeze();
        }

        public int BodyPartId => _BodyPartId.Value;

        public CmsContentInfo ContentInfo { get; }
    }
}
