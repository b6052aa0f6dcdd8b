using System.Collections.Generic;
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// A CMC response (PKIResponse): the control attributes, the content infos and the other
    /// messages, each a SEQUENCE OF.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1PkcsResponseData : Asn1Sequence
    {
        private readonly Asn1Sequence<Asn1TaggedAttribute> _ControlSequence;
        private readonly Asn1Sequence<Asn1TaggedContentInfo> _CmsSequence;
        private readonly Asn1Sequence<Asn1OtherMessage> _OtherMessageSequence;

        /// <summary>
        /// Defaults to Validate, unlike the recipient classes, which default to Universal.
        /// </summary>
        public Asn1PkcsResponseData(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            // The three sequences are read in a fixed order: controls, content infos, other
            // messages.
            _ControlSequence = Register(r => new Asn1Sequence<Asn1TaggedAttribute>(r, x => new Asn1TaggedAttribute(x)));
            _CmsSequence = Register(r => new Asn1Sequence<Asn1TaggedContentInfo>(r, x => new Asn1TaggedContentInfo(x)));
            _OtherMessageSequence = Register(r => new Asn1Sequence<Asn1OtherMessage>(r, x => new Asn1OtherMessage(x)));
            Freeze();
        }

        /// <summary>
        /// These lists expose the parsed items; this class has no constructor for building a
        /// response.
        /// </summary>
        public IReadOnlyList<Asn1TaggedAttribute> ControlSequence => _ControlSequence.Items;

        public IReadOnlyList<Asn1TaggedContentInfo> CmsSequence => _CmsSequence.Items;

        public IReadOnlyList<Asn1OtherMessage> OtherMessageSequence => _OtherMessageSequence.Items;
    }
}
