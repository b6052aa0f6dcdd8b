/*
 * Models the universal tag-23 time type as text in the form yyMMddHHmmssZ, with a typed
 * DateTimeOffset view. When built from a value, it is converted to UTC before formatting, and the
 * original value is kept as the typed value. When read from a stream, the text is parsed into a
 * DateTimeOffset lazily, on the first call to TypedValue. The Lazy wrappers use no locking, so the
 * first access from several threads at once is not synchronised.
 */
namespace Brarebex.Asn1.Primitives
{
    using System;
    using System.Globalization;
    using System.IO;

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 23)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 23)]
    public class Asn1UniversalTime : Asn1Time
    {
        /// <summary>
        /// Two-digit year, with seconds included, followed by a literal Z.
        /// </summary>
        private const string UtcDateTimeFormatString = "yyMMddHHmmssZ";

        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 23);

        private readonly Lazy<DateTimeOffset> _TypedValue;

        public Asn1UniversalTime(DateTimeOffset value)
            : base(ConvertToString(value), _Identifier)
        {
            // TypedValue returns the caller's value with its original offset, not a re-parse of
            // the UTC text. For example, a 14:30 value at offset +02:00 is written with hour 12
            // but still reports 14:30+02:00.
            _TypedValue = new Lazy<DateTimeOffset>(() => value, System.Threading.LazyThreadSafetyMode.None);
        }

        private static string ConvertToString(DateTimeOffset value) {
            return value.ToUniversalTime().ToString(UtcDateTimeFormatString, CultureInfo.InvariantCulture);
        }

        public Asn1UniversalTime(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            // Parsing is deferred, so malformed text throws FormatException from TypedValue, not
            // from this constructor.
            _TypedValue = new Lazy<DateTimeOffset>(() => ParseValue(this.Value), System.Threading.LazyThreadSafetyMode.None);
        }

        internal static DateTimeOffset ParseValue(string value) {
            return DateTimeOffset.ParseExact(value, UtcDateTimeFormatString, CultureInfo.InvariantCulture);
        }

        public override DateTimeOffset TypedValue { get { return _TypedValue.Value; } }
    }
}
