/*
 * Exercises X.500 distinguished names and subject alternative names in DER form. The first test
 * round-trips a name through a string, DER bytes and the platform X500DistinguishedName. It also
 * checks that component order matters for IsEqualTo but not for IsEquivalentTo, and that an
 * escaped comma stays inside one component. The second test decodes a subject alternative name
 * extension from hand-assembled DER and rebuilds the same bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;
using Xunit;

namespace Security.Tests
{
    public class X509NamesTests
    {
        private static BinaryReader Reader(byte[] data) => new BinaryReader(new MemoryStream(data));

        [Fact]
        public void ParsesFormatsAndComparesDistinguishedNames()
        {
            var name = new Asn1X500DistinguishedName("CN=Test, O=Org");
            Assert.Equal("CN=Test, O=Org", name.ToString());
            Assert.Equal("Test", name.DisplayName);
            // The DER from Save must decode in the platform class back to the same string.
            Assert.Equal("CN=Test, O=Org", new X500DistinguishedName(name.Save()).Name);

            var read = new Asn1X500DistinguishedName(Reader(name.Save()));
            Assert.Equal(name.Save(), read.Save());
            Assert.Equal("CN=Test, O=Org", read.ToString());
            Assert.True(read.IsEqualTo(name));
            Assert.True(new Asn1X500DistinguishedName("O=Org, CN=Test").IsEquivalentTo(name));
            Assert.False(new Asn1X500DistinguishedName("O=Org, CN=Test").IsEqualTo(name));

            var escaped = new Asn1X500DistinguishedName("CN=a\\,b, O=x");
            Assert.Equal(2, escaped.Components.Count());
            Assert.Equal("CN=a\\,b, O=x", escaped.ToString());
            Assert.True(escaped.TryGetComponentByQualifier(WellknownX500NameComponentQualifiers.CommonName, out var commonName));
            // The component value is returned with its escape still in place.
            Assert.Equal("a\\,b", commonName);

            // A UniversalString value is UTF-32 big-endian
            Assert.Equal("CN=A", new Asn1X500DistinguishedName(Reader(Convert.FromHexString("300F310D300B06035504031C0400000041"))).ToString());
        }

        [Fact]
        public void ParsesAndBuildsSubjectAlternativeNames()
        {
            // This DER is a SEQUENCE (0x30) of 0x15 = 21 bytes. It holds an rfc822Name with
            // context tag [1] (0x81) of 6 bytes and a dNSName with tag [2] (0x82) of 11 bytes, and
            // 2+6+2+11 = 21.
            var der = Convert.FromHexString("3015" + "8106" + Convert.ToHexString("a@b.de"u8) + "820B" + Convert.ToHexString("example.com"u8));

            var extension = new X509SubjectAlternativeName(X509SubjectAlternativeName.ObjectIdentifier, der, false);
            Assert.Equal(new[] { (SubjectAlternativeNameQualifier.Rfc822, "a@b.de"), (SubjectAlternativeNameQualifier.Dns, "example.com") },
                extension.Names.Select(n => (n.Qualifier, n.Value)));
            Assert.Equal(new[] { "example.com" }, extension.GetNamePartsOfType<SubjectAlternativeDnsName>());

            var built = new Asn1GeneralNames(new ISubjectAlternativeName[] { new SubjectAlternativeRfc822Name("a@b.de"), new SubjectAlternativeDnsName("example.com") });
            // Building from the same two names in the same order must reproduce the parsed bytes
            // exactly.
            Assert.Equal(der, built.Save());
        }
    }
}
