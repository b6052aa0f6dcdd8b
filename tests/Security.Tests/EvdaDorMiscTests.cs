/*
 * Checks several unrelated helpers, each test building its input in memory and asserting on
 * returned values. Relay is a minimal IRelayInfo whose header availability and values can be
 * changed between calls. Some cases pass a reader factory that throws if called. A false result
 * then also shows that the helper decided without reading the content.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Brarebex.EvdaDor;
using Brarebex.EvdaDor.Common;
using Brarebex.EvdaDor.EdiAtEnergy.MessageTrack;
using Brarebex.EvdaDor.Infrastructure.IO;
using Brarebex.EvdaDor.LevelOfTrust;
using Brarebex.EvdaDor.Licensing;
using Brarebex.EvdaDor.Net.Security;
using Brarebex.EvdaDor.ProxySystem;
using Brarebex.EvdaDor.Telemetry;
using Brarebex.EvdaDor.Trust;
using Brarebex.EvdaDor.UI;
using Brarebex.EvdaDor.UrlDetector;
using Brarebex.Net;
using Newtonsoft.Json;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorMiscTests
    {
        /// <summary>
        /// Headers live in a dictionary with the default comparer, so names match case-sensitively,
        /// for example "From".
        /// </summary>
        private sealed class Relay : IRelayInfo
        {
            public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

            public bool AreHeadersAvailable { get; set; } = true;

            public bool TryGetHeaderValue(string name, out string value) => Headers.TryGetValue(name, out value);
        }

        [Fact]
        public void LevelOfTrustDecaysPerDayAndStaysInItsBounds()
        {
            // One extra minute past two days keeps the age at two whole days despite small delays
            // in the test run.
            DateTime twoDaysAgo = DateTime.UtcNow.AddDays(-2).AddMinutes(-1);
            // A trust of 80 with gravity 3 is expected to fall to 39 after two days.
            Assert.Equal(39, LevelOfTrustHelper.CalculateTrustLevel(80, 3, twoDaysAgo));
            // Values beyond the range are expected to end at 100 and -100.
            Assert.Equal(100, LevelOfTrustHelper.CalculateTrustLevel(150, 3, DateTime.UtcNow));
            Assert.Equal(-100, LevelOfTrustHelper.CalculateTrustLevel(-150, 3, twoDaysAgo));
            var trust = new PartnerAddressTrust { LevelOfTrust = 80, Gravity = 3, ValidFrom = twoDaysAgo };
            Assert.Equal(39, trust.CurrentLevelOfTrust);
            // Hashes of the same address in different letter case must be equal.
            Assert.Equal(LevelOfTrustHash.CreateHash("alice@example.com"), LevelOfTrustHash.CreateHash("Alice@Example.COM"));
            Assert.NotEqual(LevelOfTrustHash.CreateHash("alice@example.com"), LevelOfTrustHash.CreateHash("bob@example.com"));
        }

        [Fact]
        public void WebPortalLargeFileIsASmallHtmlFileWithAPortalLink()
        {
            string html = "<html><a href=\"https://portal.example.com/File/Get/abc-123_X/report.pdf\">report</a></html>";
            (string Id, string Url) seen = default;
            // The upper-case .HTML extension still counts. The callback receives the id, the path
            // segment after /File/Get/, together with the full link.
            Assert.True(WebPortalFile.IsLargeFile("Download.HTML", html.Length, () => new StringReader(html), (id, url) => { seen = (id, url); return true; }));
            Assert.Equal(("abc-123_X", "https://portal.example.com/File/Get/abc-123_X/report.pdf"), seen);
            // A link that is not a portal download gives false even when no size is given.
            Assert.False(WebPortalFile.IsLargeFile("link.html", null, () => new StringReader("<a href=\"http://example.com/\">x</a>")));
            Func<TextReader> unread = () => throw new InvalidOperationException("read");
            // The reader factory throws if called, so false here shows that .txt and a 6000-byte
            // .html are rejected without reading.
            Assert.False(WebPortalFile.IsLargeFile("link.txt", 10, unread));
            Assert.False(WebPortalFile.IsLargeFile("link.html", 6000, unread));
        }

        [Fact]
        public void HeaderFromAddressOfARelayedMail()
        {
            var relay = new Relay();
            // Of two addresses, the first is taken, and the expected Address is in lower case
            // although the header has Example.COM.
            relay.Headers["From"] = "Alice <alice@Example.COM>, bob@example.org";
            Assert.True(relay.TryGetHeaderFromAddress(out EmailAddress from));
            Assert.Equal("alice@example.com", from.Address);

            relay.Headers["From"] = "no address here";
            // Without an address the call fails and sets the out value to null.
            Assert.False(relay.TryGetHeaderFromAddress(out from));
            Assert.Null(from);
            // Unavailable headers make the call fail even with a valid From.
            relay.AreHeadersAvailable = false;
            relay.Headers["From"] = "bob@example.org";
            Assert.False(relay.TryGetHeaderFromAddress(out from));
        }

        [Fact]
        public void ClonableMemoryStreamClonesShareTheBufferAndTheOriginalGrows()
        {
            var stream = new ClonableMemoryStream(new byte[] { 1, 2, 3 });
            var clone = stream.Clone();
            // Clones are read-only, and Write throws NotSupportedException.
            Assert.False(clone.CanWrite);
            Assert.Throws<NotSupportedException>(() => clone.Write(new byte[] { 0 }, 0, 1));
            Assert.Equal(new byte[] { 1, 2, 3 }, Read(clone));

            stream.Seek(0, SeekOrigin.End);
            stream.Write(new byte[] { 4, 5, 6, 7 }, 0, 4);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7 }, Read(stream));
            // The clone keeps the length it had when cloned, so it still reads three bytes after
            // the original grew to seven.
            Assert.Equal(new byte[] { 1, 2, 3 }, Read(clone));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7 }, Read(stream.Clone()));
            Assert.Equal(new byte[] { 9, 8 }, Read(ClonableMemoryStream.FromMemoryStream(new MemoryStream(new byte[] { 9, 8 }))));

            // Disposing the original twice leaves the clone's reference on the shared buffer.
            var first = new ClonableMemoryStream(new byte[] { 1, 2, 3 });
            var second = first.Clone();
            first.Dispose();
            first.Dispose();
            // The clone and a clone of it stay readable after the original is disposed.
            Assert.Equal(new byte[] { 1, 2, 3 }, Read(second.Clone()));
        }

        /// <summary>
        /// Rewinds to 0 first, so each call reads the whole stream whatever reads or writes came
        /// before.
        /// </summary>
        private static byte[] Read(Stream stream)
        {
            var copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        [Fact]
        public void UrlHashUsesThePunycodeHostWithoutFragment()
        {
            // The Unicode host and its punycode form hash alike, and the fragment #x is ignored; a
            // different path gives a different hash.
            Assert.Equal(new Uri("http://xn--bcher-kva.de/a").GetSha256Hash(), new Uri("http://bücher.de/a#x").GetSha256Hash());
            Assert.NotEqual(new Uri("http://xn--bcher-kva.de/a").GetSha256Hash(), new Uri("http://xn--bcher-kva.de/b").GetSha256Hash());
            // The query is ignored. With the argument 5, "pdf" is returned, the six-letter
            // "backup" is not, and a dot in a folder name gives no extension.
            Assert.Equal("pdf", new Uri("https://example.com/a/file.pdf?x=1").GetFileExtension(5));
            Assert.Null(new Uri("https://example.com/a/file.backup").GetFileExtension(5));
            Assert.Null(new Uri("https://example.com/a.b/file").GetFileExtension(5));
            // The key is scheme and host without the trailing slash.
            Assert.Equal("https://example.com", new Uri("https://example.com/").GetCorsKey());
        }

        [Fact]
        public void EdiAtEnergyTrackingRecordFromAnAs4Message()
        {
            var tls = new CertificateDetails { Subject = "CN=as4.example.com", KeySize = 256 };
            var message = new InboundAs4Message
            {
                MessageId = "m1@example.com", SenderMpId = "9900000000001", RecipientMpId = "9900000000002", Process = "UTILMD",
                ConnectionInformation = new ConnectionInformation { TlsCertificateChain = new[] { tls, new CertificateDetails { Subject = "CN=CA" } } },
                SignedWithCompliantAlgorithm = true, SignatureCurveName = "brainpoolP256r1", EncryptionKeyLength = 256,
            };
            var attachment = new As4Attachment { DocumentNumber = "D1", Content = new byte[1536], Sha256Hash = new byte[] { 7 }, SymmetricEncryptionAlgorithm = "AES-128-GCM" };

            // DocumentSize is taken from the content length, 1536 bytes.
            var record = new EdiAtEnergyMessageTrackInfo(message, attachment, true);
            Assert.Equal(("D1", 1536L, true, "UTILMD"), (record.DocumentDetails.DocumentNumber, record.DocumentDetails.DocumentSize, record.DocumentDetails.WasDeliveredViaAs4, record.DocumentDetails.Process));
            // The first certificate of the TLS chain is expected as the end certificate, and it
            // must be the same object.
            Assert.Same(tls, record.TlsComplianceInformation.EndCertificate);
            Assert.Equal(("brainpoolP256r1", true), (record.SignatureComplianceInformation.CurveName, record.SignatureComplianceInformation.SignedWithCompliantAlgorithm));
            Assert.Equal(("D1", "AES-128-GCM"), (record.EncryptionComplianceInformation.Attachment.DocumentNumber, record.EncryptionComplianceInformation.Attachment.SymmetricEncryptionAlgorithm));

            var read = JsonConvert.DeserializeObject<EdiAtEnergyMessageTrackInfo>(JsonConvert.SerializeObject(record));
            Assert.Equal(("m1@example.com", "CN=as4.example.com", 256), (read.Details.MessageId, read.TlsComplianceInformation.EndCertificate.Subject, read.EncryptionComplianceInformation.KeyLength));
            // Deserializing an empty object is expected to throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => JsonConvert.DeserializeObject<EdiAtEnergyMessageTrackInfo>("{}"));
        }

        [Fact]
        public void FileSizeLicenceAndTelemetry()
        {
            // 1536 bytes is 1536 / 1024 = 1.5 KB, shown with two decimals, and a single byte uses
            // the singular.
            Assert.Equal("1.50 KB", FileSize.Format(1536, culture: System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("1 Byte", FileSize.Format(1, culture: System.Globalization.CultureInfo.InvariantCulture));

            // The expected result is true only for Licensed together with a non-zero second
            // argument.
            Assert.True(new AntiSpamFeature(FeatureStatus.Licensed, 5).IsAdvancedThreatProtectionLicensed());
            Assert.False(new AntiSpamFeature(FeatureStatus.Licensed, 0).IsAdvancedThreatProtectionLicensed());
            Assert.False(new AntiSpamFeature(FeatureStatus.NotLicensed, 5).IsAdvancedThreatProtectionLicensed());

            TagList recorded = default;
            // The callback is expected to run on dispose at the end of the using block with the
            // tags set inside it.
            using (var timer = new HistogramTimer((watch, tags) => recorded = tags))
            {
                timer.SetTag("result", "ok");
            }

            Assert.Equal(new KeyValuePair<string, object>("result", "ok"), recorded.Single());
        }
    }
}
