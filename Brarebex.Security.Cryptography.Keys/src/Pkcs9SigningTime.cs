/*
 * The signing-time attribute, whose value is a UTC time. Either constructor fills the base and
 * then extracts that time into `SigningTime` as a local DateTime.
 */
using System;
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public class Pkcs9SigningTime : MessageAttribute
    {
        public static OidSlim ObjectIdentifier = new OidSlim("1.2.840.113549.1.9.5", isRelative: false);
        /// <summary>
        /// The value set is parsed only with the UTC-time factory.
        /// </summary>
        private static readonly Asn1Factory<Asn1UniversalTime>[] _ParserFactories = new Asn1Factory<Asn1UniversalTime>[] { Asn1Factory<Asn1UniversalTime>.Default };

        public Pkcs9SigningTime(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate) : base(reader, _ParserFactories, mode)
        {
            AnalyzeValues();
        }

        public Pkcs9SigningTime(DateTime time) : base(ObjectIdentifier, new Asn1UniversalTime(time))
        {
            AnalyzeValues();
        }

        private void AnalyzeValues()
        {
            // Values[0] must be a UTC time, or the cast throws. LocalDateTime converts the value
            // to the machine's time zone.
            SigningTime = ((Asn1Time)((Asn1UniversalTime)Values[0])).TypedValue.LocalDateTime;
        }

        /// <summary>
        /// The setter is public, so setting this changes only the property and leaves the encoded
        /// Values as they were.
        /// </summary>
        public DateTime SigningTime
        {
            get; set;
        }
    }
}
