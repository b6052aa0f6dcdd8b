/*
 * Converts a framework X500DistinguishedName into the library's Asn1X500DistinguishedName by
 * wrapping its DER-encoded RawData in a memory stream and binary reader and parsing it; both are
 * disposed once the constructor returns.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Extensions
{
    public static class X500DistinguishedNameExtensions
    {
        public static Asn1X500DistinguishedName ToAsn1X500DistinguishedName(this X500DistinguishedName name)
        {
            using (var ms = new MemoryStream(name.RawData))
            using (var reader = new BinaryReader(ms))
            {
                return new Asn1X500DistinguishedName(reader);
            }
        }
    }
}
