/*
 * Models an X.500 distinguished name as an ASN.1 SEQUENCE of name components. It can be built by
 * decoding a BinaryReader, by parsing a comma-separated string, or from a list of components.
 * Parsed strings are stored in reverse text order, and GetStringValue reverses again when
 * rendering, so a string comes back out in the order it was written. Conversion to and from the
 * framework X500DistinguishedName goes through its raw encoded bytes. Two comparisons are offered:
 * IsEquivalentTo ignores order and duplicates, IsEqualTo is ordered, and both rely on the
 * component's equality.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1X500DistinguishedName : Asn1Sequence
    {
        /// <summary>
        /// Captures a qualifier of word characters and dots, then "=", then a value. The value is
        /// either inside double quotes, ending at a quote without a preceding backslash, or runs up
        /// to the next comma without a preceding backslash, or to the end of the input. Escapes
        /// stay in the value: "CN=Test, O=Example\, Ltd" gives CN → "Test" and O → "Example\, Ltd".
        /// </summary>
        private static readonly Regex _ParseExpression =
            new Regex(
                "(?<qualifier>[\\w.]+)\\s*?=\\s*?((\"(?<value>.*?)(?<!\\\\)\")|(?<value>.*?)((?<!\\\\),|$))",
                RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Matches any of , # + &lt; &gt; ; " = that is not already preceded by a backslash, so
        /// escaping an already escaped value does not double the backslash.
        /// </summary>
        private static readonly Regex _EscapeRegex =
            new Regex("(?<!\\\\)([,\\#+<>;\\\"=])", RegexOptions.Compiled);

        /// <summary>
        /// Components are read one after another by ReadName until the base sequence stops
        /// enumerating it.
        /// </summary>
        public Asn1X500DistinguishedName(BinaryReader reader,
            Asn1IdentifierValidation mode = Asn1IdentifierValidation.Asn1) : base(reader, ReadName, mode)
        {
        }

        public Asn1X500DistinguishedName(string distinguishedName) : base(ParseString(distinguishedName))
        {
        }

        public IEnumerable<Asn1X500DistinguishedNameComponent> Components => Items.OfType<Asn1X500DistinguishedNameComponent>();

        public Asn1X500DistinguishedName(IEnumerable<Asn1X500DistinguishedNameComponent> items) : base(items)
        {
        }

        /// <summary>
        /// Builds hash sets from both sides, so order and duplicates are ignored. Components match
        /// on qualifier and unescaped value, so "Example\, Ltd" and "Example, Ltd" under the same
        /// qualifier count as equal. A null other gives false.
        /// </summary>
        public bool IsEquivalentTo(Asn1X500DistinguishedName other)
        {
            if (other == null)
                return false;

            var otherComponents = new HashSet<Asn1X500DistinguishedNameComponent>(other.Items.OfType<Asn1X500DistinguishedNameComponent>());

            var thisComponents = new HashSet<Asn1X500DistinguishedNameComponent>(Items.OfType<Asn1X500DistinguishedNameComponent>());

            return thisComponents.SetEquals(otherComponents);
        }

        /// <summary>
        /// Ordered comparison: both names need the same components in the same stored order and the
        /// same count.
        /// </summary>
        public bool IsEqualTo(Asn1X500DistinguishedName other)
        {
            return other != null && Items.OfType<Asn1X500DistinguishedNameComponent>().SequenceEqual(other.Items.OfType<Asn1X500DistinguishedNameComponent>());
        }

        public static Asn1X500DistinguishedName FromX500DistinguishedName(X500DistinguishedName name)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));

            // RawData is the DER encoding of the name, so it is decoded exactly as it would be
            // from a certificate.
            using (var stream = new MemoryStream(name.RawData))
            using (var reader = new BinaryReader(stream))
            {
                return new Asn1X500DistinguishedName(reader);
            }
        }

        /// <summary>
        /// Pairs with an empty qualifier are dropped, and an input with no matches yields an empty
        /// sequence. The Reverse makes "CN=Test, O=Example" store O first and CN second. The query
        /// is deferred and runs when the base constructor enumerates it.
        /// </summary>
        private static IEnumerable<Asn1Object> ParseString(string distinguishedName)
        {
            var matches = _ParseExpression.Matches(distinguishedName);

            return
                matches
                    .Cast<Match>()
                    .Select(match => new
                    {
                        match,
                        name = match.Groups["qualifier"].Value
                    })
                    .Select(a => new
                    {
                        a.match,
                        a.name,
                        value = a.match.Groups["value"].Value
                    })
                    .Where(a => a.match.Success && !string.IsNullOrEmpty(a.name))
                    .Select(a => new Asn1X500DistinguishedNameComponent(a.name, a.value))
                    .Reverse();
        }

        public string Value => GetStringValue(X500NameComponentEscapeOption.Escape);

        public override string ToString() => GetStringValue(X500NameComponentEscapeOption.Escape);

        public string ToString(X500NameComponentEscapeOption escapeOption)
        {
            return GetStringValue(escapeOption);
        }

        /// <summary>
        /// Walks the components in reverse stored order, the inverse of ParseString, and joins the
        /// "qualifier=value" pairs with ", ". A null value renders as empty.
        /// </summary>
        private string GetStringValue(X500NameComponentEscapeOption escapeOption)
        {
            var builder = new StringBuilder();

            var first = true;

            foreach (var component in Items.OfType<Asn1X500DistinguishedNameComponent>().Reverse())
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    builder.Append(", ");
                }

                builder.Append(component.Qualifier.Name);
                builder.Append("=");

                var value = component.Value ?? string.Empty;

                switch (escapeOption)
                {
                    case X500NameComponentEscapeOption.Escape:
                        // "Example,Ltd" becomes "Example\,Ltd", while "Example\,Ltd" is left as it
                        // is.
                        builder.Append(_EscapeRegex.Replace(value, "\\$1"));
                        break;
                    case X500NameComponentEscapeOption.Quote:
                        // The value is wrapped in double quotes when it contains any listed
                        // character: "Example, Ltd" becomes "\"Example, Ltd\"". Otherwise it is
                        // written bare.
                        if (value.IndexOfAny(new[] { ',', '\\', '#', '+', '<', '>', ';', '=' }) != -1)
                        {
                            builder.Append("\"");
                            builder.Append(value);
                            builder.Append("\"");
                        }
                        else
                        {
                            builder.Append(value);
                        }
                        break;
                    // Any other option writes the stored value with no escaping or quoting.
                    default:
                        builder.Append(value);
                        break;
                }

            }

            return builder.ToString();
        }

        public string DisplayName
        {
            get
            {
                var components = Items.OfType<Asn1X500DistinguishedNameComponent>().ToList();

                if (!components.Any())
                    return string.Empty;

                // Takes the first CommonName in stored order, falling back to the first component
                // of any kind. The component's Value is returned as is.
                var component = components.FirstOrDefault(x => Equals(x.Qualifier, WellknownX500NameComponentQualifiers.CommonName)) ?? components.First();

                return component.Value;
            }
        }

        /// <summary>
        /// Returns the first matching component's Value in stored order. It reports false both when
        /// nothing matches and when the match has a null Value.
        /// </summary>
        public bool TryGetComponentByQualifier(IX500NameComponentQualifier qualifier, out string value)
        {
            value = (from component in Items.OfType<Asn1X500DistinguishedNameComponent>()
                     where Equals(component.Qualifier, qualifier)
                     select component.Value).FirstOrDefault();

            return value != null;
        }

        /// <summary>
        /// Has no end condition. Each request decodes one more component, so how many are read is
        /// decided entirely by whoever enumerates it.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadName(BinaryReader reader)
        {
            while (true)
            {
                yield return new Asn1X500DistinguishedNameComponent(reader);
            }
            // ReSharper disable once IteratorNeverReturns
        }

        public X500DistinguishedName ToX500DistinguishedName()
        {
            // Save produces the ASN.1 encoding, which the framework type parses as raw name bytes.
            return new X500DistinguishedName(Save());
        }

        public static explicit operator X500DistinguishedName(Asn1X500DistinguishedName distinguishedName)
        {
            return distinguishedName.ToX500DistinguishedName();
        }

        public static explicit operator Asn1X500DistinguishedName(X500DistinguishedName distinguishedName)
        {
            // A null argument raises ArgumentNullException through FromX500DistinguishedName.
            return FromX500DistinguishedName(distinguishedName);
        }
    }
}
