/*
 * Names one of three external process manager features as a value type whose equality, hashing and
 * string conversion all rest on Name. Values come only from the static fields or the default
 * struct value, since the constructor is private and rejects null or empty names. Equality and
 * hashing go through EqualityComparer<string>.Default, which accepts a null Name.
 */
using System;
using System.Diagnostics;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    [DebuggerDisplay("External Process Manager Feature {Name}")]
    public readonly struct ExternalProcessManagerFeatureId : IEquatable<ExternalProcessManagerFeatureId>
    {
        public static readonly ExternalProcessManagerFeatureId MimeDetection = new ExternalProcessManagerFeatureId(nameof(MimeDetection));
        public static readonly ExternalProcessManagerFeatureId PdfTool = new ExternalProcessManagerFeatureId(nameof(PdfTool));
        public static readonly ExternalProcessManagerFeatureId DnsClient = new ExternalProcessManagerFeatureId(nameof(DnsClient));

        public string Name { get; }

        private ExternalProcessManagerFeatureId(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Value cannot be null or empty.", nameof(name));

            Name = name;
        }

        /// <summary>
        /// Gives the bare name, for example "DnsClient", unlike the longer ToString text.
        /// </summary>
        public static implicit operator string(ExternalProcessManagerFeatureId i)
        {
            return i.Name;
        }

        /// <summary>
        /// Builds text such as "ExternalProcessManagerFeatureId { Name = PdfTool }", adding the
        /// space before the closing brace when PrintMembers reports that it wrote members.
        /// </summary>
        public override string ToString()
        {
            var s = new System.Text.StringBuilder();
            s.Append("ExternalProcessManagerFeatureId");
            s.Append(" { ");
            if (this.PrintMembers(s))
            {
                s.Append(' ');
            }
            s.Append('}');
            return s.ToString();
        }

        /// <summary>
        /// Appends "Name = " and the name, then returns true on every call, so ToString always adds
        /// the trailing space.
        /// </summary>
        private bool PrintMembers(System.Text.StringBuilder builder)
        {
            builder.Append("Name = ");
            builder.Append(this.Name);
            return true;
        }

        public static bool operator !=(ExternalProcessManagerFeatureId left, ExternalProcessManagerFeatureId right) => !(left == right);

        public static bool operator ==(ExternalProcessManagerFeatureId left, ExternalProcessManagerFeatureId right) => left.Equals(right);

        public override int GetHashCode()
        {
            return System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(Name);
        }

        public override bool Equals(object obj) => obj is ExternalProcessManagerFeatureId && this.Equals((ExternalProcessManagerFeatureId)obj);

        public bool Equals(ExternalProcessManagerFeatureId other)
        {
            return System.Collections.Generic.EqualityComparer<string>.Default.Equals(this.Name, other.Name);
        }
    }
}
