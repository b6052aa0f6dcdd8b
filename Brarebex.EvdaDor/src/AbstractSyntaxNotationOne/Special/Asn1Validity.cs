using System;
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    /// <summary>
    /// Validity of a certificate
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1.Primitives.Asn1Type.Sequence)]
    public class Asn1Validity: Asn1Sequence
    {
        /// <summary>
        /// A validity time can be encoded either as UTC time or as generalized time, so both
        /// decoders are tried for each value.
        /// </summary>
        private readonly static IAsn1Factory[] _ParserFactories =
        {
            Asn1Factory<Asn1UniversalTime>.Default,
            Asn1Factory<Asn1GeneralTime>.Default
        };

        private readonly Asn1Time _NotBefore;
        private readonly Asn1Time _NotAfter;

        /// <summary>
        /// Start of the validity
        /// </summary>
        public DateTimeOffset NotBefore => _NotBefore.TypedValue;
        /// <summary>
        /// End of the validity
        /// </summary>
        public DateTimeOffset NotAfter => _NotAfter.TypedValue;

        /// <summary>
        /// Creates a new instance of the <see cref="Asn1Validity"/> class.
        /// </summary>
        /// <param name="reader">Reader to read the ASN.1 sequence</param>
        /// <param name="mode">Controls the default behaviour to validate the ASN.1 type information</param>
        public Asn1Validity(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Default)
            :base(reader, mode)
        {
            // Not-before comes first in the sequence and not-after second; swapping these two
            // reads would swap the dates.
            _NotBefore = (Asn1Time)RegisterChoice(_ParserFactories);
            // Each value may use a different time encoding, so the choice is resolved separately
            // for each.
            _NotAfter = (Asn1Time)RegisterChoice(_ParserFactories);
            Freeze();
        }
    }
}
