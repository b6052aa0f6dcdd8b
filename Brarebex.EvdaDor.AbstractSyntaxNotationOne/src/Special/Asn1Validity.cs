/*
 * Reads a certificate validity period as two time values, not-before and then not-after, and
 * exposes each one as a DateTimeOffset. The object is frozen after both are read.
 */
using System;
using System.IO;

using Brarebex.Asn1.Primitives;


namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1Validity : Asn1Sequence
    {
        /// <summary>
        /// Both bounds are parsed with this same choice list, so one may be universal time and the
        /// other general time. Whichever type is chosen is then cast to the shared Asn1Time type.
        /// </summary>
        private static readonly IAsn1Factory[] _ParserFactories = new IAsn1Factory[]
        {
            Asn1Factory<Asn1UniversalTime>.Default,
            Asn1Factory<Asn1GeneralTime>.Default
        };

        private readonly Asn1Time _NotBefore;
        private readonly Asn1Time _NotAfter;

        public DateTimeOffset NotBefore => _NotBefore.TypedValue;
        public DateTimeOffset NotAfter => _NotAfter.TypedValue;

        public Asn1Validity(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.StrictValidation)
            : base(reader, mode)
        {
            _NotBefore = (Asn1Time)RegisterChoice(_ParserFactories);
            _NotAfter = (Asn1Time)RegisterChoice(_ParserFactories);

            Freeze();
        }
    }
}
