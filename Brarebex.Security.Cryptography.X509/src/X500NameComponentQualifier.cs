/*
 * Describes one attribute type of an X.500 name by its OID, short name, full name and optional
 * alternative names, and converts its values to and from ASN.1 strings. Comparing with another
 * qualifier uses the OID only, while comparing with a string matches the short or any alternative
 * name, ignoring case. Reading accepts any of six ASN.1 string types, and creating picks
 * PrintableString when the value fits, otherwise UTF8String.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Brarebex.Security.Cryptography.X509Certificates
{
   public sealed class X500NameComponentQualifier : IX500NameComponentQualifier, IEquatable<IX500NameComponentQualifier>, IEquatable<string>, IEquatable<X500NameComponentQualifier>
   {
      public X500NameComponentQualifier(string oid, string name, string fullName, params string[] altNames)
      {
         Oid = oid;
         Name = name;
         FullName = fullName;
         AlternativeNames = altNames;
      }
      public IX500NameComponentQualifier Clone()
      { return new X500NameComponentQualifier(Oid, Name, FullName, AlternativeNames); }
      public string Oid { get; }
      /// <summary>
      /// Name can change after construction; hashing reads only the OID, so a change never moves
      /// the instance in a hash set.
      /// </summary>
      public string Name { get; set; }
      public string FullName { get; }
      public string[] AlternativeNames { get; }
      bool IEquatable<X500NameComponentQualifier>.Equals(X500NameComponentQualifier other)
      {
         if ((object)other == null)
            return false;
         if ((object)this == other)
            return true;
         // Static object.Equals treats two null OIDs as equal and compares non-null OIDs
         // ordinally, with case counting.
         return Equals(other.Oid, Oid);
      }
      public bool Equals(IX500NameComponentQualifier other)
      {
         if (other == null)
            return false;
         if ((object)this == other)
            return true;
         return Equals(other.Oid, Oid);
      }
      public bool Equals(string name)
      {
         if (name == null)
            return false;
         // With Name "CN" and alternative names {"commonName"}, both "cn" and "COMMONNAME" match;
         // a null alternative-name array just skips that check.
         return String.Equals(Name, name, StringComparison.OrdinalIgnoreCase) ||
                (AlternativeNames != null && AlternativeNames.Any(x => String.Equals(x, name, StringComparison.OrdinalIgnoreCase)));
      }
      public override bool Equals(object obj)
      {
         if (obj == null)
            return false;
         if ((object)this == obj)
            return true;
         switch (obj)
         {
            case string x:
               return Equals(x);

            case X500NameComponentQualifier _:
               // Other implementations of the interface that are not this class reach the default
               // branch and compare unequal.
               return Equals((IX500NameComponentQualifier)obj);

            default:
               return false;
         }
      }
      public override int GetHashCode()
      { return Oid?.GetHashCode() ?? 0; }
      public static bool operator ==(X500NameComponentQualifier left, X500NameComponentQualifier right)
      { return Object.Equals(left, right); }
      public static bool operator !=(X500NameComponentQualifier left, X500NameComponentQualifier right)
      { return !Object.Equals(left, right); }
      /// <summary>
      /// A single match means the value has a character outside the PrintableString set.
      /// </summary>
      private static readonly Regex _NonPrintableStringMatch = new Regex(@"[^a-zA-Z0-9 '()+,\-./:=?]", RegexOptions.Compiled);
      private readonly IAsn1Factory[] _ParserFactories = new IAsn1Factory[]
      {
         Asn1Factory<Asn1TeletexString>.Default,
         Asn1Factory<Asn1PrintableString>.Default,
         Asn1Factory<Asn1UniversalString>.Default,
         Asn1Factory<Asn1Utf8String>.Default,
         Asn1Factory<Asn1BmpString>.Default,
         Asn1Factory<Asn1IA5String>.Default
      };
      public Asn1Object ReadContent(BinaryReader reader)
      { return Asn1Choice.Read(reader, _ParserFactories, false); }
      public Asn1BasicString Create(string value, bool forceUtf8)
      {
         if (value == null)
            throw new ArgumentNullException(nameof(value));
         // "Example Ltd" and the empty string have no match and become PrintableString; "a@b"
         // matches on '@' and becomes UTF8String.
         if (!forceUtf8 && !_NonPrintableStringMatch.IsMatch(value))
            return new Asn1PrintableString(value);
         return new Asn1Utf8String(value);
      }
   }
}
