/*
 * Builds and reads an ASN.1 SEQUENCE holding four inner sequences in fixed order: tagged control
 * attributes, then three sequences of arbitrary objects. Both constructors fill the base
 * sequence's Items first and then call AnalyseContent, which exposes the first inner sequence as
 * ControlSequence.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.PC, (int)Asn1Type.Sequence)]
    public class PkiData : Asn1Sequence
    {
        public PkiData(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Loose)
            : base(reader, ReadElements, mode)
        {
            AnalyseContent();
        }

        public PkiData(Asn1TaggedAttribute[] controlSequence = null, Asn1Object[] reqSequence = null, Asn1Object[] cmsSequence = null, Asn1Object[] otherMsgSequence = null)
            : base(Encode(controlSequence, reqSequence, cmsSequence, otherMsgSequence))
        {
            AnalyseContent();
        }

        /// <summary>
        /// Substituted for any null object array so the encoding keeps all four inner sequences.
        /// </summary>
        private static readonly Asn1Object[] Empty = new Asn1Object[0];

        public IEnumerable<Asn1TaggedAttribute> ControlSequence { get; private set; }

        public static Oid Oid { get; } = new Oid("1.3.6.1.5.5.7.12.2");

        private void AnalyseContent()
        {
            // Relies on both constructors placing the control sequence at index 0. Items with
            // another element type are filtered out by OfType rather than causing a failure.
            ControlSequence = ((Asn1Sequence<Asn1TaggedAttribute>)Items[0]).Items.OfType<Asn1TaggedAttribute>();
        }

        private static IEnumerable<Asn1Object> Encode(Asn1TaggedAttribute[] controlSequence, Asn1Object[] reqSequence, Asn1Object[] cmsSequence, Asn1Object[] otherMsgSequence)
        {
            yield return new Asn1Sequence<Asn1TaggedAttribute>(controlSequence);
            yield return new Asn1Sequence<Asn1Object>(reqSequence ?? Empty);
            yield return new Asn1Sequence<Asn1Object>(cmsSequence ?? Empty);
            yield return new Asn1Sequence<Asn1Object>(otherMsgSequence ?? Empty);
        }

        /// <summary>
        /// Order matters because each inner sequence consumes its bytes from the reader in turn.
        /// Only the first inner sequence is parsed into typed attributes; the other three keep
        /// their elements as unknown objects with strict identifier checks.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1Sequence<Asn1TaggedAttribute>(reader, x => new Asn1TaggedAttribute(x, Asn1IdentifierValidation.Loose));
            yield return new Asn1Sequence<Asn1UnknownObject>(reader, x => new Asn1UnknownObject(x, Asn1IdentifierValidation.Strict));
            yield return new Asn1Sequence<Asn1UnknownObject>(reader, x => new Asn1UnknownObject(x, Asn1IdentifierValidation.Strict));
            yield return new Asn1Sequence<Asn1UnknownObject>(reader, x => new Asn1UnknownObject(x, Asn1IdentifierValidation.Strict));
        }
    }
}
