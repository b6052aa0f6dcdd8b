/*
 * Models one relative distinguished name as an ASN.1 SET holding a single SEQUENCE of an
 * attribute-type OID and its value. The qualifier is resolved through
 * WellknownX500NameComponentQualifiers. When decoding, the parser factory reads the inner SEQUENCE
 * with ReadAttributeTypeAndValue, and the constructor then takes the OID and string value out of
 * Items. When built from a qualifier and string, CreateChildItems produces the same child
 * structure. Equality and hashing use the qualifier and the unescaped value only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public class Asn1X500DistinguishedNameComponent : Asn1Set, IEquatable<Asn1X500DistinguishedNameComponent>
    {
        /// <summary>
        /// Drops the backslash before any of , # + &lt; &gt; ; " =, so "Example\, Ltd" becomes
        /// "Example, Ltd".
        /// </summary>
        private static readonly Regex _UnescapeRegex =
            new Regex("\\\\(?<char>[,\\#+<>;\"=])",
                RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.ExplicitCapture);



        /// <summary>
        /// While decoding, the only child form accepted is a SEQUENCE parsed by
        /// ReadAttributeTypeAndValue.
        /// </summary>
        private static readonly IAsn1Factory[] _ParserFactories =
        {
            new Asn1SequenceFactory<Asn1Sequence>((reader, mode) => new Asn1Sequence(reader, ReadAttributeTypeAndValue, mode))
        };

        /// <summary>
        /// Value with escape backslashes removed and surrounding double quotes trimmed. Equality
        /// depends on this, not on Value.
        /// </summary>
        public string UnescapedValue { get; }

        public bool Equals(Asn1X500DistinguishedNameComponent other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.Qualifier, Qualifier) && string.Equals(other.UnescapedValue, UnescapedValue);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact type, so an instance of a derived class is never equal to this
            // one.
            if (obj.GetType() != typeof(Asn1X500DistinguishedNameComponent)) return false;
            return Equals((Asn1X500DistinguishedNameComponent)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same two members as Equals, so equal components hash alike.
                return ((Qualifier?.GetHashCode() ?? 0) * 397) ^ (UnescapedValue?.GetHashCode() ?? 0);
            }
        }

        public static bool operator ==(Asn1X500DistinguishedNameComponent left, Asn1X500DistinguishedNameComponent right) => Equals(left, right);


        public static bool operator !=(Asn1X500DistinguishedNameComponent left, Asn1X500DistinguishedNameComponent right) => !Equals(left, right);

        public Asn1X500DistinguishedNameComponent(BinaryReader reader,
            Asn1IdentifierValidation mode =
                Asn1IdentifierValidation.Asn1)
            : base(reader, _ParserFactories, mode)
        {
            // Expects the SET's first item to be the SEQUENCE and that sequence's first item to be
            // the OID. Any other shape fails the casts with InvalidCastException.
            var sequence = (Asn1Sequence)Items[0];

            var oid = (Asn1ObjectIdentifier)sequence.Items[0];

            Qualifier = WellknownX500NameComponentQualifiers.GetByOid(oid.Value.ToString());

            // When the value is not a basic string type, Value and UnescapedValue stay null.
            if (sequence.Items[1] is Asn1BasicString str)
            {
                Value = str.Value;

                UnescapedValue = _UnescapeRegex.Replace(Value, "${char}").Trim('"');
            }
        }

        public Asn1X500DistinguishedNameComponent(string name, string value,bool forceUtf8 = false) : base(CreateChildItems(WellknownX500NameComponentQualifiers.GetByName(name), value,forceUtf8))
        {
            Qualifier = WellknownX500NameComponentQualifiers.GetByName(name);
            Value = value;
            UnescapedValue = _UnescapeRegex.Replace(Value, "${char}").Trim('"');
        }

        public Asn1X500DistinguishedNameComponent(IX500NameComponentQualifier qualifier, string value,bool forceUtf8 = false) : base(CreateChildItems(qualifier, value,forceUtf8))
        {
            Qualifier = qualifier;
            Value = value;
            UnescapedValue = _UnescapeRegex.Replace(Value, "${char}").Trim('"');
        }

        private static IReadOnlyList<Asn1Object> CreateChildItems(IX500NameComponentQualifier name, string value,bool forceUtf8)
        {
            // This runs inside the base-constructor call, so a null qualifier throws before any
            // member is assigned.
            if (name == null)
                throw new ArgumentNullException(nameof(name));

            var oid = new Asn1ObjectIdentifier(new OidSlim(name.Oid, false));
            var valueElement = name.Create(value, forceUtf8);

            return new[] { new Asn1Sequence(oid, valueElement) };
        }

        /// <summary>
        /// The OID is read and yielded first because the qualifier it selects decides how
        /// ReadContent decodes the value that follows.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadAttributeTypeAndValue(BinaryReader reader)
        {
            var oid = new Asn1ObjectIdentifier(reader);

            yield return oid;

            var namePart = WellknownX500NameComponentQualifiers.GetByOid(oid.Value.ToString());

            yield return namePart.ReadContent(reader);
        }

        public IX500NameComponentQualifier Qualifier { get; }

        public string Value { get; }
    }
}
