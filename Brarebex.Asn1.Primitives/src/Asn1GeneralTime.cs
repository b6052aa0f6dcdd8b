/*
 * Represents the ASN.1 generalized-time type (universal tag 24). The text form lives in the
 * Asn1Time base and is exposed as a DateTimeOffset. Building from a DateTimeOffset formats it with
 * ConvertToString and keeps the given value. Reading from a BinaryReader keeps the text and parses
 * it with ParseValue only when TypedValue is first read.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;

namespace Brarebex.Asn1.Primitives
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 24)]
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, 24)]
    public class Asn1GeneralTime : Asn1Time
    {
        /// <summary>
        /// For decoded values the parse runs on the first read of TypedValue, so malformed text
        /// throws there rather than in the constructor.
        /// </summary>
        private readonly Lazy<DateTimeOffset> _TypedValue;

        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.Primitive, 24);


        public override DateTimeOffset TypedValue => _TypedValue.Value;


        public Asn1GeneralTime(DateTimeOffset value)
            : base(ConvertToString(value), _Identifier)
        {
            // Keeps the caller's value, including its offset and any ticks below a millisecond.
            // The formatted text drops those ticks, so decoding that text can yield a slightly
            // different value.
            _TypedValue = new Lazy<DateTimeOffset>(() => value, LazyThreadSafetyMode.None);
        }


        public Asn1GeneralTime(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            _TypedValue = new Lazy<DateTimeOffset>(() => ParseValue(Value), LazyThreadSafetyMode.None);
        }


        /// <summary>
        /// Writes year, month, day, hour, minute and second in that order, padding each part after
        /// the year to two digits. For example, month 3 becomes "03" and second 9 becomes "09"; an
        /// optional fraction and a zone then follow.
        /// </summary>
        private static string ConvertToString(DateTimeOffset value)
        {
            var result = new StringBuilder();

            result.Append(value.Year);
            if (value.Month < 10)
                result.Append(0);
            result.Append(value.Month);

            if (value.Day < 10)
                result.Append(0);
            result.Append(value.Day);

            if (value.Hour < 10)
                result.Append(0);
            result.Append(value.Hour);

            if (value.Minute < 10)
                result.Append(0);
            result.Append(value.Minute);

            if (value.Second < 10)
                result.Append(0);
            result.Append(value.Second);

            // A zero millisecond part writes no fraction at all. Otherwise the value is padded to
            // three digits, so 45 ms becomes ".045" and 7 ms becomes ".007".
            if (value.Millisecond > 0)
            {
                result.Append(".");
                if (value.Millisecond < 100)
                    result.Append(0);

                if (value.Millisecond < 10)
                    result.Append(0);

                result.Append(value.Millisecond);
            }

            // A non-zero offset is written as a sign plus four digits from the absolute hours and
            // minutes, so minus five hours thirty gives "-0530"; seconds in the offset are
            // dropped. A zero offset is written as "Z".
            if (value.Offset != TimeSpan.Zero)
            {
                result.Append(value.Offset.TotalSeconds > 0 ? '+' : '-');

                var offsetHours = Math.Abs(value.Offset.Hours);

                if (offsetHours < 10)
                    result.Append(0);
                result.Append(offsetHours);

                var offsetMinutes = Math.Abs(value.Offset.Minutes);

                if (offsetMinutes < 10)
                    result.Append(0);
                result.Append(offsetMinutes);
            }
            else
            {
                result.Append("Z");
            }

            return result.ToString();
        }


        /// <summary>
        /// Reads fixed positions: digits 0-3 give the year, then two digits each for month, day,
        /// hour, minute and second. An optional fraction follows, then an optional zone of "Z" or a
        /// sign with four digits.
        /// </summary>
        internal static DateTimeOffset ParseValue(string value)
        {
            if (value.Length < 14)
                ThrowInvalidValueException();

            var year = GetDigit(value, 0) * 1000 + GetDigit(value, 1) * 100 + GetDigit(value, 2) * 10 + GetDigit(value, 3);
            var month = GetDigit(value, 4) * 10 + GetDigit(value, 5);
            var day = GetDigit(value, 6) * 10 + GetDigit(value, 7);
            var hour = GetDigit(value, 8) * 10 + GetDigit(value, 9);
            var min = GetDigit(value, 10) * 10 + GetDigit(value, 11);
            var sec = GetDigit(value, 12) * 10 + GetDigit(value, 13);
            int t;

            // Exactly 14 characters means no fraction and no zone. The DateTime has Local kind, so
            // converting it to a DateTimeOffset applies the machine's local offset.
            if (value.Length == 14)
            {
                return new DateTime(year, month, day, hour, min, sec, DateTimeKind.Local);
            }

            t = 14;

            var ch = value[14];
            var milliseconds = 0;
            if (ch == '.' || ch == ',')
            {
                t = 15;
                var fractionDigits = 0;

                // Only the first three fraction digits count and the rest are skipped; shorter
                // fractions are scaled up. So ".5" gives 500 ms and ".12345" gives 123 ms.
                while (value.Length > t && TryGetDigit(value, t, out var digit))
                {
                    if (fractionDigits < 3)
                    {
                        milliseconds = 10 * milliseconds + digit;
                        ++fractionDigits;
                    }
                    ++t;
                }

                for (; fractionDigits < 3; ++fractionDigits)
                    milliseconds *= 10;
            }

            if (value.Length == t)
            {
                return new DateTime(year, month, day, hour, min, sec, milliseconds, DateTimeKind.Local);
            }

            // "Z" yields a Utc DateTime, which converts to a DateTimeOffset with a zero offset.
            if (value[t] == 'Z')
            {
                return new DateTime(year, month, day, hour, min, sec, milliseconds, DateTimeKind.Utc);
            }

            // A signed zone needs a sign and four digits, so fewer than five remaining characters
            // are rejected before any of them are indexed.
            if (value.Length > t && value.Length < t + 5)
                throw new InvalidOperationException("The date has an invalid format.");

            var sign = 1;
            switch (value[t])
            {
                case '+':
                    break;
                case '-':
                    sign = -1;
                    break;
                default:
                    throw new InvalidOperationException("The date has an invalid format.");
            }

            ++t;

            var offsetHour = GetDigit(value, t) * 10 + GetDigit(value, t + 1);
            var offsetMinute = GetDigit(value, t + 2) * 10 + GetDigit(value, t + 3);

            // The sign applies to both parts, so "-0530" gives an offset of minus five hours and
            // minus thirty minutes.
            return new DateTimeOffset(year, month, day, hour, min, sec, milliseconds, new TimeSpan(offsetHour * sign, offsetMinute * sign, 0));
        }
    }
}
