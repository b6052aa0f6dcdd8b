/*
 * Tests the records kept for tracking a mail. It checks how ARC authentication results are parsed
 * and written back. It also checks JSON round trips of the tracking entries, attachment equality
 * and the cleanup of encryption entries. The old gateway track is checked in both serialized
 * forms, and certificate summaries are checked for their key data. Warning CS0618, use of a member
 * marked Obsolete, is turned off for the whole file.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Brarebex.EvdaDor.Dmarc;
using Brarebex.EvdaDor.MailValidation;
using Brarebex.EvdaDor.MessageTracking;
using Brarebex.EvdaDor.Net;
using Brarebex.EvdaDor.Net.Smtp.Dmarc;
using Brarebex.EvdaDor.Security.KeyManagement;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;
using Newtonsoft.Json;
using Xunit;

#pragma warning disable CS0618

namespace Security.Tests
{
    public class EvdaDorMessageTrackingTests
    {
        /// <summary>
        /// Shared recipients; round-tripped addresses are compared to these with Assert.Equal,
        /// which uses EmailAddress equality.
        /// </summary>
        private static readonly EmailAddress Bob = EmailAddress.Parse("bob@example.com"), Carol = EmailAddress.Parse("carol@example.com");

        /// <summary>
        /// Uses Newtonsoft.Json defaults both ways, so each record must deserialize without custom
        /// settings.
        /// </summary>
        private static T RoundTrip<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));

        [Fact]
        public void ArcAuthenticationResultsParseAndWriteBack()
        {
            // The header.d, header.s and header.a properties are expected to land in Domain,
            // Selector and Algorithm.
            var dkim = new AuthenticationResult("dkim", "pass", null, new[] { ("header.d", "example.com"), ("header.s", "s1"), ("header.a", "rsa-sha256") });
            Assert.True(ArcAuthenticationResult.TryParse(dkim, out var parsed));
            var result = Assert.IsType<ArcDkimAuthenticationResult>(parsed);
            Assert.Equal(("example.com", "s1", "rsa-sha256", DkimAuthenticationResult.Pass), (result.Domain, result.Selector, result.Algorithm, result.Result));
            var written = result.ToAuthenticationResult();
            // The lower-case "pass" comes back as "Pass", the enum name, while the properties must
            // come back equal in the same order.
            Assert.Equal(("dkim", "Pass"), (written.Method, written.Result));
            Assert.Equal(dkim.Properties, written.Properties);

            // The SPF domain is expected to be the part after the @ of smtp.mailfrom, here
            // mail.example.org, with "softfail" mapped to SoftFail.
            Assert.True(ArcAuthenticationResult.TryParse(new AuthenticationResult("spf", "softfail", null, new[] { ("smtp.mailfrom", "alice@mail.example.org") }), out parsed));
            var spf = Assert.IsType<ArcSpfAuthenticationResult>(parsed);
            Assert.Equal(("mail.example.org", SpfAuthenticationResult.SoftFail), (spf.Domain, spf.Result));
            // A method other than dkim or spf is rejected, and the out value is null.
            Assert.False(ArcAuthenticationResult.TryParse(new AuthenticationResult("iprev", "pass"), out parsed));
            Assert.Null(parsed);
            // Valid DKIM properties do not help when the result word is not recognised.
            Assert.False(ArcAuthenticationResult.TryParse(new AuthenticationResult("dkim", "unknown", null, dkim.Properties), out _));
        }

        [Fact]
        public void TrackingRecordsRoundTripThroughJson()
        {
            // The Id, which ends in the entry type and the recipient, must survive the round trip.
            var noEncryption = RoundTrip(new NoEncryptionPerformed(Bob, NoEncryptionReason.NotRequired));
            Assert.Equal((Bob, NoEncryptionReason.NotRequired, EncryptionAlgorithm.None), (noEncryption.Recipient, noEncryption.Reason, noEncryption.EncryptionAlgorithm));
            Assert.EndsWith(".NoEncryptionPerformed.bob@example.com", noEncryption.Id);

            var seal = RoundTrip(new ArcSealEntry("example.com", "s1", DkimAlgorithm.RsaSha256));
            // RsaSha256 is expected to show as the separate strings "RSA" and "SHA-256".
            Assert.Equal(("example.com", "s1", "RSA", "SHA-256", ArcSealResult.Success, DkimAlgorithm.RsaSha256), (seal.Domain, seal.Selector, seal.CryptoAlgorithm, seal.HashAlgorithm, seal.Result, seal.Algorithm));
            // The error-only constructor gives UnexpectedError, while constructing a Success
            // without domain data throws.
            Assert.Equal(("Seal failed", ArcSealResult.UnexpectedError), (RoundTrip(new ArcSealEntry("Seal failed")).Error, RoundTrip(new ArcSealEntry("Seal failed")).Result));
            Assert.Throws<ArgumentException>(() => new ArcSealEntry(ArcSealResult.Success));
            Assert.Equal("No key", RoundTrip(new PgpSignatureSigning(Bob, SigningStatus.NoSigningKeyAvailable, "No key")).Error);
            // Senders stays null after the round trip rather than becoming an empty list.
            Assert.Null(RoundTrip(new SenderNotAllowedEntry("Lookup failed")).Senders);

            // One passing DKIM result with an algorithm and one failing for forged.example, plus a
            // passing and a failing SPF result.
            var dkim = new[] { new DkimValidationResult(DkimSignatureFailures.None, "example.com", signatureAlgorithm: DkimAlgorithm.RsaSha256), new DkimValidationResult(DkimSignatureFailures.InvalidDkimHeader, "forged.example") };
            var spf = new[] { new SpfValidationResult("bounce.example.net", SpfResult.Pass), new SpfValidationResult("other.example", SpfResult.Fail) };
            var dmarc = RoundTrip(new DmarcValidationEntry("Example.com", DmarcValidationResult.Success, "example.com", dkim, SpfValidationStatus.Performed, spf, true, false,
                                                           DmarcPolicy.Reject, DmarcPolicy.Quarantine, arcSpfAuthenticatedDomain: "arc.example"));
            // Ordinal sorting puts "Example.com" first, since 'E' sorts before 'a'. The expected
            // set leaves out the failing domains forged.example and other.example. The passing
            // DKIM domain example.com is not listed separately.
            Assert.Equal(new[] { "Example.com", "arc.example", "bounce.example.net" }, ((ISenderAuthentication)dmarc).AuthenticatedDomains.OrderBy(d => d, StringComparer.Ordinal));
            // Reject is the first of the two policies passed.
            Assert.Equal((DmarcPolicy?)DmarcPolicy.Reject, dmarc.ApplicablePolicy);
            Assert.Equal(DkimAlgorithm.RsaSha256, dmarc.DkimResult.First().SignatureAlgorithm);
            // An error-only entry is expected to give an empty list, not null.
            Assert.Empty(((ISenderAuthentication)new DmarcValidationEntry("DNS timeout")).AuthenticatedDomains);
        }

        [Fact]
        public void AttachmentsThatAreEqualHashAlike()
        {
            // Both attachments share one SHA-256 array and differ only in the fifth constructor
            // argument.
            var sha256 = new byte[32];
            var withTlsh = new AttachmentInfo("a.pdf", 10, "application/pdf", sha256, new byte[] { 1 }, null, null, false, null);
            var withoutTlsh = new AttachmentInfo("a.pdf", 10, "application/pdf", sha256, null, null, null, false, null);

            Assert.Equal(withTlsh, withoutTlsh);
            // Distinct needs both Equals and GetHashCode to ignore that argument to keep one
            // element.
            Assert.Single(new[] { withTlsh, withoutTlsh }.Distinct());
        }

        [Fact]
        public void CryptographicOperationsOfOneMailAreCleanedUp()
        {
            var infos = new CryptographicOperationInfos { ContentEncryptionMode = ContentEncryptionMode.Required };
            var encryption = new SMimeEncryption(Bob, EncryptionAlgorithm.Aes256, RsaEncryptionPadding.Pkcs15, Array.Empty<X509CertificateSummary>());
            // Bob gets an S/MIME entry and a NoEncryptionKeyAvailable entry; Carol gets
            // NoEncryptionKeyAvailable here and NotRequired in the next call.
            infos.Add(new ExtendableValidationEntry[] { encryption, new NoEncryptionPerformed(Bob, NoEncryptionReason.NoEncryptionKeyAvailable), new NoEncryptionPerformed(Carol, NoEncryptionReason.NoEncryptionKeyAvailable) });
            infos.Add(new NoEncryptionPerformed(Carol, NoEncryptionReason.NotRequired));
            // The clone is taken before cleanup; the test expects it to hold three operations
            // although four entries were added.
            var clone = infos.Clone();

            infos.CleanupEncryptionEntries();
            // After cleanup the S/MIME entry stays first.
            Assert.Equal(new ExtendableValidationEntry[] { encryption }, infos.Operations.Take(1));
            // Exactly one NoEncryptionPerformed is expected to remain, Carol's NotRequired one;
            // Bob's entry and Carol's earlier one are gone.
            Assert.Equal((Carol, NoEncryptionReason.NotRequired), infos.Operations.OfType<NoEncryptionPerformed>().Select(e => (e.Recipient, e.Reason)).Single());
            Assert.Equal((3, ContentEncryptionMode.Required), (clone.Operations.Count(), clone.ContentEncryptionMode));
            // The cast selects the single-entry Add overload, which rejects null.
            Assert.Throws<ArgumentNullException>(() => infos.Add((ExtendableValidationEntry)null));
        }

        [Fact]
        public void OldGatewayMessageTracksRoundTrip()
        {
            // Builds an old-style track with four validation entries of different types, so both
            // formats must keep each entry's concrete type.
            var track = new GatewayRoleMessageTrack
            {
                Sender = EmailAddress.Parse("alice@example.org"), Subject = "Report", MessageId = "<1@example.org>", MailId = Guid.NewGuid(),
                Status = DeliveryStatus.Delivered, Type = MessageTrackType.Inbound, WasReceivedFromRelayServer = true, DeliveryDuration = TimeSpan.FromSeconds(3)
            };
            track.Recipients.AddRange(new[] { Bob, Carol });
            track.Details.ValidationEntries.Add(new FilterValidationEntry { Name = "Spam", Id = "spam", Scl = 4.5f, ExecutionTime = TimeSpan.FromMilliseconds(20) });
            track.Details.ValidationEntries.Add(new ActionValidationEntry { Name = "Policy", Decision = MailAction.RejectPermanently, RejectReason = RejectReason.Policy, Error = new Brarebex.EvdaDor.ExceptionDescription() });
            track.Details.ValidationEntries.Add(new ContentFilterValidationEntry { WasEmailModified = true, Decision = MailAction.DropSilently });
            track.Details.ValidationEntries.Add(new LevelOfTrustValidationEntry { Name = "Trust", DomainBonus = 2, Scl = 1, MailIsTrusted = true });

            var stream = new MemoryStream();
            // Serialize and Deserialize take the same flag; true is read back here, false in the
            // loop below.
            track.Serialize(stream, true);
            stream.Position = 0;
            var read = GatewayRoleMessageTrack.Deserialize(stream, true);
            Assert.Equal((track.Sender, track.Subject, track.MessageId, track.MailId, DeliveryStatus.Delivered, MessageTrackType.Inbound, true, track.DeliveryDuration),
                         (read.Sender, read.Subject, read.MessageId, read.MailId, read.Status, read.Type, read.WasReceivedFromRelayServer, read.DeliveryDuration));
            Assert.Equal(new[] { Bob, Carol }, read.Recipients);
            var filter = Assert.IsType<FilterValidationEntry>(read.Details.ValidationEntries[0]);
            // The null Error must stay null after the round trip.
            Assert.Equal(("Spam", "spam", 4.5f, TimeSpan.FromMilliseconds(20), null), (filter.Name, filter.Id, filter.Scl, filter.ExecutionTime, filter.Error));
            var action = Assert.IsType<ActionValidationEntry>(read.Details.ValidationEntries[1]);
            // An empty ExceptionDescription must still come back as non-null.
            Assert.Equal((MailAction.RejectPermanently, RejectReason.Policy, true), (action.Decision, action.RejectReason, action.Error != null));

            var xml = new MemoryStream();
            track.Serialize(xml, false);
            xml.Position = 0;
            // Entries 2 and 3 are checked in both deserialized forms.
            foreach (var entries in new[] { read.Details.ValidationEntries, GatewayRoleMessageTrack.Deserialize(xml, false).Details.ValidationEntries })
            {
                var contentFilter = Assert.IsType<ContentFilterValidationEntry>(entries[2]);
                Assert.Equal((true, MailAction.DropSilently), (contentFilter.WasEmailModified, contentFilter.Decision));
                var levelOfTrust = Assert.IsType<LevelOfTrustValidationEntry>(entries[3]);
                // DomainBonus and Scl are compared as floats, hence 2f and 1f.
                Assert.Equal(("Trust", 2f, 1f, true), (levelOfTrust.Name, levelOfTrust.DomainBonus, levelOfTrust.Scl, levelOfTrust.MailIsTrusted));
            }
        }

        [Fact]
        public void CertificateSummariesNameKeyTypeAndSize()
        {
            using var rsa = RSA.Create(2048);
            // The certificates are self-signed in memory and valid from yesterday to tomorrow, so
            // no files or certificate store are needed.
            using var rsaCertificate = new CertificateRequest("CN=RSA", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            using var ecdsa = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            using var ecCertificate = new CertificateRequest("CN=EC", ecdsa, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));

            var rsaSummary = X509CertificateSummary.FromX509Certificate2(rsaCertificate);
            // The RSA key size is 2048, and subject, thumbprint and serial number must match the
            // certificate's own values.
            Assert.Equal((X509CertificateKeyType.Rsa, 2048, "CN=RSA", rsaCertificate.Thumbprint, rsaCertificate.SerialNumber), (rsaSummary.PublicKeyType, rsaSummary.KeySize, rsaSummary.Subject, rsaSummary.Thumbprint, rsaSummary.SerialNumber));
            // Converts through the cast operator. A P-256 key gives a key size of 256, and Issuer
            // is CN=EC because the certificate is self-signed.
            var ecSummary = (X509CertificateSummary)ecCertificate;
            Assert.Equal((X509CertificateKeyType.Ecdsa, 256, "CN=EC"), (ecSummary.PublicKeyType, ecSummary.KeySize, ecSummary.Issuer));
            // A null certificate gives a null summary instead of throwing.
            Assert.Null(X509CertificateSummary.FromX509Certificate2(null));
        }
    }
}
