/*
 * Tests certificate and key helpers against certificates generated in memory by Create. It covers
 * names, addresses and key types, chain position and key usages, searches in collections and in
 * the current user's AddressBook store, chain-error reports, and mapping of cryptographic error
 * codes. It also covers HKDF, signature algorithm OIDs, validity filters, certificate-provider and
 * LDAP configuration, mail key references and S/MIME signer summaries. PublicOnly reloads a
 * certificate from its raw bytes without the private key. CertificateInfo and CertificateService
 * are minimal fakes; CertificateService records the last tenant-scoped lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.Cryptography;
using Brarebex.EvdaDor.Security.KeyManagement;
using Brarebex.EvdaDor.Security.PublicKeyLookup;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.EvdaDor.WebServices;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;
using Security.Tests.Helpers;
using Xunit;
using SubjectIdentifier = Brarebex.EvdaDor.Security.SubjectIdentifier;
using CertificateRequest = System.Security.Cryptography.X509Certificates.CertificateRequest;
using HKDF = Brarebex.EvdaDor.Security.Cryptography.HKDF;
using SignatureAlgorithm = Brarebex.EvdaDor.Security.SignatureAlgorithm;

namespace Security.Tests
{
    public class EvdaDorSecurityTests
    {
        /// <summary>
        /// Builds an RSA 2048 or NIST P-256 certificate signed with SHA-256. Basic constraints, key
        /// usage and the subject key identifier are added before the extend hook, so a hook can
        /// read the identifier as the last extension. Without an issuer it is self-signed and valid
        /// from one day ago to one year ahead.
        /// </summary>
        private static X509Certificate2 Create(string subject, bool ec = false, X509KeyUsageFlags usages = X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment,
                                               Action<CertificateRequest> extend = null, X509Certificate2 issuer = null, bool ca = false)
        {
            CertificateRequest request = ec
                ? new CertificateRequest(subject, ECDsa.Create(ECCurve.NamedCurves.nistP256), HashAlgorithmName.SHA256)
                : new CertificateRequest(subject, RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(ca, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(usages, false));
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
            extend?.Invoke(request);
            DateTimeOffset from = DateTimeOffset.UtcNow.AddDays(-1), to = DateTimeOffset.UtcNow.AddYears(1);
            if (issuer == null)
            {
                return request.CreateSelfSigned(from, to);
            }

            // The issuer signs with its own private key. Ending at the issuer's NotAfter keeps
            // within the issuer's validity, which CertificateRequest.Create requires. Serial 01 02
            // 03 is what the collection test later searches for as "010203".
            return request.Create(issuer, from, issuer.NotAfter, new byte[] { 1, 2, 3 });
        }

        /// <summary>
        /// Names containing @ become email entries and all others DNS names, all in one subject
        /// alternative name extension.
        /// </summary>
        private static Action<CertificateRequest> San(params string[] names) => request =>
        {
            var builder = new SubjectAlternativeNameBuilder();
            foreach (var name in names)
            {
                if (name.Contains('@')) builder.AddEmailAddress(name); else builder.AddDnsName(name);
            }
            request.CertificateExtensions.Add(builder.Build());
        };

        /// <summary>
        /// Only the DER bytes are reloaded, so the copy has no private key.
        /// </summary>
        private static X509Certificate2 PublicOnly(X509Certificate2 certificate) => X509CertificateLoader.LoadCertificate(certificate.RawData);

        [Fact]
        public void ReadsCertificateFacts()
        {
            // The subject has E=, O= and CN=, and the alternative names mix two emails, a wildcard
            // and a plain DNS name.
            var rsa = Create("E=bob@example.com, O=Example Org, CN=Bob Example", extend: San("alice@example.com", "bob@example.com", "*.example.com", "example.org"));
            Assert.Equal(X509CertificateKeyType.Rsa, rsa.GetKeyType());
            Assert.Equal("Bob Example", rsa.GetDisplayName());
            Assert.Equal("Example Org", rsa.GetOrganization());
            Assert.Equal(new[] { "alice@example.com", "bob@example.com" }, rsa.GetAssociatedEmailAddresses().Select(a => a.Address));
            Assert.Equal(new[] { "*.example.com", "example.org" }, rsa.GetAssociatedDnsNames());
            Assert.True(rsa.MatchesDnsHostName("mx.example.com"));
            Assert.True(rsa.MatchesDnsHostName("EXAMPLE.org"));
            // The wildcard covers exactly one label, and matching ignores case.
            Assert.False(rsa.MatchesDnsHostName("a.b.example.com"));
            // Only the certificate with CN=domain-signing-authority is expected to count as a
            // domain certificate.
            Assert.False(rsa.IsDomainCertificate());

            var ec = Create("E=carol@example.com, O=Example Org, CN=domain-signing-authority", ec: true);
            Assert.Equal(X509CertificateKeyType.Ecdsa, ec.GetKeyType());
            // Without alternative names, the address comes from the subject's E= attribute.
            Assert.Equal(new[] { "carol@example.com" }, ec.GetAssociatedEmailAddresses().Select(a => a.Address));
            Assert.True(ec.IsDomainCertificate());
            // With an empty subject, the display name falls back to the first DNS alternative
            // name.
            Assert.Equal("mx.example.com", Create("", ec: true, extend: San("mx.example.com", "b@example.com")).GetDisplayName());
        }

        [Fact]
        public void ChecksUsagesChainPositionAndAddresses()
        {
            // The self-signed root gets an authority key identifier equal to its own subject key
            // identifier, read from the last extension Create added.
            var root = Create("CN=Root", usages: X509KeyUsageFlags.KeyCertSign, ca: true,
                              extend: r => r.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromSubjectKeyIdentifier(
                                  ((X509SubjectKeyIdentifierExtension)r.CertificateExtensions.Last()).SubjectKeyIdentifierBytes.ToArray())));
            // Adds the root's subject key identifier as authority key identifier, without issuer
            // name and serial.
            Action<CertificateRequest> issuedByRoot = r => r.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(root, true, false));
            var intermediate = Create("CN=Intermediate", usages: X509KeyUsageFlags.KeyCertSign, ca: true, extend: issuedByRoot, issuer: root);
            // The leaf is issued by the root directly. It has email-protection and client-auth
            // usages, a CRL distribution point, and OCSP and CA-issuer endpoints.
            var leaf = Create("CN=Leaf", issuer: root, extend: r =>
            {
                issuedByRoot(r);
                r.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { ExtendedKeyUsages.EmailProtection, ExtendedKeyUsages.ClientAuthentication }, false));
                r.CertificateExtensions.Add(CertificateRevocationListBuilder.BuildCrlDistributionPointExtension(new[] { "http://crl.example.com/ca.crl" }));
                r.CertificateExtensions.Add(new X509AuthorityInformationAccessExtension(new[] { "http://ocsp.example.com/" }, new[] { "http://ca.example.com/ca.cer" }));
            });

            // The public-only copies classify as Root, Intermediate and End by chain position.
            Assert.Equal(new[] { CertificateType.Root, CertificateType.Intermediate, CertificateType.End },
                         new[] { root, intermediate, leaf }.Select(c => PublicOnly(c).GetCertificateType()));
            // The same root with its private key is expected to classify as End, so the result
            // depends on whether a private key is present.
            Assert.Equal(CertificateType.End, root.GetCertificateType());
            Assert.Equal(root.Extensions.OfType<X509SubjectKeyIdentifierExtension>().Single().SubjectKeyIdentifier, root.GetSubjectKeyIdentifier());
            // The string form of the subject key identifier is the hex of its bytes.
            Assert.Equal(root.GetSubjectKeyIdentifierBytes(), Convert.FromHexString(root.GetSubjectKeyIdentifier()));
            // The leaf's authority key identifier matches the root's subject key identifier,
            // ignoring hex case.
            Assert.Equal(root.GetSubjectKeyIdentifier(), (string)leaf.GetAuthorityKeyIdentifier().KeyIdentifier, StringComparer.OrdinalIgnoreCase);
            // The CRL and OCSP URLs are returned together, but the CA-issuer URL is not; ordering
            // makes the comparison independent of extension order.
            Assert.Equal(new[] { "http://crl.example.com/ca.crl", "http://ocsp.example.com/" },
                         leaf.GetCrlDistributionPointsAndOcspEndpoints().Select(u => u.ToString()).OrderBy(u => u));
            Assert.True(leaf.HasCrlLDistributionPoints());

            // Create's default usages, DigitalSignature and KeyEncipherment, make the leaf a
            // signing and key-encryption certificate but not a key-agreement one.
            Assert.True(leaf.IsEmailSigningCertificate() && leaf.IsKeyEncryptionCertificate());
            Assert.False(leaf.IsEmailKeyAgreementCertificate());
            var agreement = Create("CN=Agreement", ec: true, usages: X509KeyUsageFlags.KeyAgreement | X509KeyUsageFlags.NonRepudiation);
            // KeyAgreement with NonRepudiation is expected to count as signing even without
            // DigitalSignature.
            Assert.True(agreement.IsEmailKeyAgreementCertificate() && agreement.IsEmailEncryptionOrKeyAgreementCertificate() && agreement.IsEmailSigningCertificate());
            Assert.False(agreement.IsKeyEncryptionCertificate());

            var eku = leaf.GetEnhancedKeyUsageExtension();
            // HasAll needs every listed usage, while HasAny needs one of them.
            Assert.True(eku.HasAll(new[] { ExtendedKeyUsages.EmailProtection, ExtendedKeyUsages.ClientAuthentication }));
            Assert.False(eku.HasAll(new[] { ExtendedKeyUsages.EmailProtection, ExtendedKeyUsages.ServerAuthentication }));
            Assert.True(eku.HasAny(new[] { ExtendedKeyUsages.ServerAuthentication, ExtendedKeyUsages.EmailProtection }));
            // The leaf's usage list lacks server authentication and fails with true. The root has
            // no usage extension at all and passes with false.
            Assert.False(leaf.HasExtendedKeyUsages(new[] { ExtendedKeyUsages.ServerAuthentication }, true));
            Assert.True(root.HasExtendedKeyUsages(new[] { ExtendedKeyUsages.ServerAuthentication }, false));
        }

        [Fact]
        public void FindsCertificatesInCollectionsAndStores()
        {
            // The issuer signs first, so first carries serial 010203 under issuer's name.
            var issuer = Create("CN=Issuer", ca: true, usages: X509KeyUsageFlags.KeyCertSign);
            var first = Create("CN=First, O=Example", issuer: issuer);
            var second = Create("CN=Second", ec: true);
            var collection = new X509Certificate2Collection(new[] { first, second, issuer });

            Assert.Equal(first, collection.FindBySubjectName(first.SubjectName).Single());
            // Lookup is by issuer name and hex serial; the same serial under another subject finds
            // nothing.
            Assert.Equal(first, collection.FindByIssuerAndSerialNumber(issuer.SubjectName, "010203").Single());
            Assert.Empty(collection.FindByIssuerAndSerialNumber(second.SubjectName, "010203"));
            Assert.Equal(second, collection.FindBySubjectKeyIdentifier(second.GetSubjectKeyIdentifier()).Single());
            // An empty key identifier is rejected as ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => collection.FindBySubjectKeyIdentifier(""));

            // A unique subject keeps the test from matching other entries in the real store, and
            // only the public part is stored.
            var stored = PublicOnly(Create("CN=Stored " + Guid.NewGuid().ToString("N")));
            try
            {
                // The manager is disposed after adding; a second manager reopens the store,
                // showing the certificate was persisted.
                using (var manager = new CertificateManager(StoreName.AddressBook, StoreLocation.CurrentUser))
                {
                    manager.Add(stored);
                }

                using (var manager = new CertificateManager(StoreName.AddressBook, StoreLocation.CurrentUser))
                {
                    Assert.Equal(stored.Thumbprint, manager[stored.Thumbprint].Thumbprint);
                    Assert.Equal(stored.Thumbprint, manager.GetBySubjectDistinguishedName(stored.Subject).Thumbprint);
                    Assert.Contains(manager, c => c.Thumbprint == stored.Thumbprint);
                    // A missing thumbprint throws, and the message names the search that failed.
                    var missing = Assert.Throws<CertificateNotFoundException>(() => manager[first.Thumbprint]);
                    Assert.Contains("FindByThumbprint", missing.Message);
                }
            }
            finally
            {
                // Removal goes through X509Store inside finally, so the store entry is removed
                // even when an assertion fails.
                using (var store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Remove(stored);
                }
            }
        }

        [Fact]
        public void FormatsChainErrorsOfAnUntrustedCertificate()
        {
            var certificate = Create("CN=Untrusted");
            using (var chain = new X509Chain())
            {
                // Revocation checking is off, so the failure comes only from the untrusted
                // self-signed root.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                Assert.False(chain.Build(certificate));
                var report = new StringBuilder();
                chain.FormatChainErrors(certificate, report);

                // The report starts with the subject and thumbprint and names each status flag in
                // parentheses.
                Assert.StartsWith("The validation of the certificate issued to CN=Untrusted (Thumbprint " + certificate.Thumbprint, report.ToString());
                Assert.Contains("(UntrustedRoot)", report.ToString());
                Assert.DoesNotContain("Everything is okay", report.ToString());
            }
        }

        [Fact]
        public void MapsCryptographicErrors()
        {
            var certificate = Create("CN=Card");
            // The unchecked cast keeps the bit pattern of codes above int.MaxValue as the
            // exception's HResult.
            CryptographicException Error(uint code) => new CryptographicException(unchecked((int)code));

            Assert.Equal(CryptographicError.SmartCardMissing, Error(0x8010000C).GetCryptographicError());
            Assert.Throws<SmartCardMissingException>(() => Error(0x8010000C).ThrowSpecificException(certificate));
            var password = Assert.Throws<CertificatePasswordInvalidException>(() => Error(0x80070056).ThrowSpecificException(certificate));
            Assert.Contains(certificate.Thumbprint, password.Message);
            Assert.Contains(certificate.Thumbprint, Assert.Throws<KeysetNotFoundException>(() => Error(0x80090016).ThrowSpecificException(certificate)).Message);
            // For a code the mapping does not know, ThrowSpecificException returns false instead
            // of throwing.
            Assert.False(Error(0x80004005).ThrowSpecificException(certificate));
        }

        [Fact]
        public void DerivesKeysMapsAlgorithmsAndFiltersByValidity()
        {
            // The inputs and the 42-byte output are the first HMAC-SHA256 test case of RFC 5869,
            // so the first argument is the salt and the second the input keying material.
            var okm = new HKDF(new HMACSHA256()).DeriveKey(Convert.FromHexString("000102030405060708090a0b0c"), Enumerable.Repeat((byte)0x0b, 22).ToArray(),
                                                         Convert.FromHexString("f0f1f2f3f4f5f6f7f8f9"), 42);
            Assert.Equal("3cb25f25faacd57a90434f64d0362f2a2d2d0a90cf1a5a4c5db02d56ecc4c5bf34007208d5b887185865", Convert.ToHexString(okm).ToLowerInvariant());

            Assert.Equal("2.16.840.1.101.3.4.2.1", SignatureAlgorithm.Sha256.ToOid().Value);
            Assert.Equal("1.2.840.113549.2.2", SignatureAlgorithm.MD2.ToOid().Value);
            // None has no OID and throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => SignatureAlgorithm.None.ToOid());

            // The dates are relative to local now. The four entries cover three days left, three
            // weeks left, already expired, and not yet valid.
            var now = DateTime.Now;
            var inThreeDays = new CertificateInfo(now.AddDays(-1), now.AddDays(3));
            var inThreeWeeks = new CertificateInfo(now.AddDays(-1), now.AddDays(21));
            var expired = new CertificateInfo(now.AddDays(-9), now.AddDays(-1));
            var future = new CertificateInfo(now.AddDays(1), now.AddDays(90));
            var all = new[] { inThreeDays, inThreeWeeks, expired, future };
            CertificateInfo[] Filter(KeyValidity validity) => all.Where(c => validity.Matches(c)).ToArray();
            Assert.Equal(new[] { inThreeDays }, Filter(KeyValidity.ExpiresWithinOneWeek));
            Assert.Equal(new[] { inThreeDays, inThreeWeeks }, Filter(KeyValidity.ExpiresWithinOneMonth));
            Assert.Equal(new[] { expired }, Filter(KeyValidity.Expired));
            Assert.Equal(new[] { future }, Filter(KeyValidity.NotYetValid));
            // Valid keeps both current entries and excludes the expired and future ones.
            Assert.Equal(new[] { inThreeDays, inThreeWeeks }, Filter(KeyValidity.Valid));
            Assert.Equal(all, Filter(KeyValidity.All));
        }

        [Fact]
        public void CertificateAuthorityConfigurationSavesAndReadsBack()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            // The legacy provider stores a cleartext password and the product text "EPKIPSDept",
            // which reads back as the Department code.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>"
                                    + "<section name=\"brarebex.evdador.cryptography\" type=\"" + typeof(CryptographyConfigurationSection).AssemblyQualifiedName + "\"/>"
                                    + "</configSections><brarebex.evdador.cryptography><certificateProviders>"
                                    + "<globalSign name=\"legacy\" username=\"user\" cleartextPassword=\"Secr3t!\" product=\"EPKIPSDept\"/>"
                                    + "</certificateProviders></brarebex.evdador.cryptography></configuration>");
            var manager = new FileConfigurationManager(file);
            var section = CryptographyConfigurationSection.Open(manager);
            var legacy = (GlobalSignCertificateProviderConfigurationElement)section.CertificateProviders.Single();
            Assert.Equal(("Secr3t!", GlobalSignProductCode.Department), (legacy.Password, legacy.ProductCode));

            var added = new CertificateProviderConfigurationElement[]
            {
                new SwissSignCertificateProviderConfigurationElement { PseudoPrefix = "pse" },
                new DigiCertCertificateProviderConfigurationElement { OmitNames = true },
                new DTrustCertificateProviderConfigurationElement { TemplateType = DTrustCertificateEnrollmentTemplateType.AdvancedTeamId },
                new GlobalSignAtlasCertificateProviderConfigurationElement(),
                new SectigoCertificateProviderConfigurationElement { ServiceUrlOverride = "https://sectigo.example" },
                new PgpKeyCertificateProviderConfigurationElement { KeyAlgorithm = PgpKeyCreationAlgorithm.EccNistP256 },
                new WindowsCAProviderConfigurationElement(),
                new Office365IdentityCertificateProviderConfigurationElement(),
                new AcmeTlsCertificateProviderConfigurationElement { LoginToken = "token" },
                new DfnCertificateProviderConfigurationElement { CaName = "dfn-ca" },
                new SslPlusCertificateProviderConfigurationElement { ProductId = 7, DepartmentOverride = "Sales" },
            };
            foreach (var element in added)
            {
                // Each provider's Name is set from its ConfigurationElementName.
                element.Name = element.ConfigurationElementName;
                section.CertificateProviders.Add(element);
            }
            manager.Save();
            // After Save the cleartext password is absent from the file, yet it reads back below,
            // so Save stores it in another form.
            Assert.DoesNotContain("Secr3t!", File.ReadAllText(file));

            var read = CryptographyConfigurationSection.Open(new FileConfigurationManager(file)).CertificateProviders.ToList();
            // The legacy provider comes first and the added ones follow in order, so read[n]
            // corresponds to added[n - 1].
            Assert.Equal(new[] { typeof(GlobalSignCertificateProviderConfigurationElement) }.Concat(added.Select(e => e.GetType())), read.Select(e => e.GetType()));
            Assert.Equal("Secr3t!", ((GlobalSignCertificateProviderConfigurationElement)read[0]).Password);
            Assert.Equal("pse", ((SwissSignCertificateProviderConfigurationElement)read[1]).PseudoPrefix);
            Assert.True(((DigiCertCertificateProviderConfigurationElement)read[2]).OmitNames);
            Assert.Equal(DTrustCertificateEnrollmentTemplateType.AdvancedTeamId, ((DTrustCertificateProviderConfigurationElement)read[3]).TemplateType);
            Assert.Equal("https://sectigo.example", ((SectigoCertificateProviderConfigurationElement)read[5]).ServiceUrlOverride);
            Assert.Equal(PgpKeyCreationAlgorithm.EccNistP256, ((PgpKeyCertificateProviderConfigurationElement)read[6]).KeyAlgorithm);
            Assert.Equal("token", ((AcmeTlsCertificateProviderConfigurationElement)read[9]).LoginToken);
            Assert.Equal("dfn-ca", ((DfnCertificateProviderConfigurationElement)read[10]).CaName);
            var sslPlus = (SslPlusCertificateProviderConfigurationElement)read[11];
            Assert.Equal((7, "Sales"), (sslPlus.ProductId, (string)sslPlus.DepartmentOverride));
        }

        [Fact]
        public void GenericLdapConnectionConvertsBothWays()
        {
            // Every field is set, so the round trip to a connection and back can be compared field
            // by field.
            var element = new GenericPublicLdapDirectoryConnectionConfigurationElement
            {
                Id = Guid.NewGuid(), Name = "directory", Hostname = "ldap.example.com", Port = 636, SearchRoot = "dc=example,dc=com",
                SearchFilter = "(mail={0})", Username = "reader", Password = "pw", X509CertificatePropertyName = "userCertificate", PgpKeyPropertyName = "pgpKey"
            };
            element.ApplicableDomains.Add(new ApplicableDomainConfigurationElement { Match = "example.com" });

            var connection = (GenericLdapConnection)element.ConvertPublicKeyConnection();
            // The Guid Id becomes a string on the connection, and the port becomes a nullable int.
            Assert.Equal((element.Id.ToString(), "directory", "ldap.example.com", (int?)636), (connection.Id, connection.Name, connection.HostName, connection.Port));
            Assert.Equal(new[] { "example.com" }, connection.ApplicableDomains);

            var back = (GenericPublicLdapDirectoryConnectionConfigurationElement)connection.ConvertPublicKeyConnection();
            Assert.Equal((element.Id, element.Name, element.Hostname, element.Port, element.SearchRoot, element.SearchFilter, element.Username, element.Password),
                         (back.Id, back.Name, back.Hostname, back.Port, back.SearchRoot, back.SearchFilter, back.Username, back.Password));
            Assert.Equal((element.X509CertificatePropertyName, element.PgpKeyPropertyName), (back.X509CertificatePropertyName, back.PgpKeyPropertyName));
            Assert.Equal(new[] { "example.com" }, back.ApplicableDomains.Select(d => d.Match));
        }

        [Fact]
        public void MailKeyReferenceReadsMetadataThroughTheCertificateService()
        {
            var certificate = Create("CN=Mail");
            var service = new CertificateService(certificate);
            // The reference is built for tenant 3; metadata is loaded lazily through the service.
            var reference = new PublicMailKeyReference(certificate.Thumbprint, KeyType.X509Certificate, service, 3);

            Assert.Equal(certificate.NotAfter, reference.Metadata.Value.ValidTo);
            // Reading Metadata.Value triggered a tenant-scoped lookup with the Auto store and
            // Service locations.
            Assert.Equal((3, certificate.Thumbprint, CertificateStoreId.Auto, CertificateStoreLocations.Service), service.LastSearch);
            // An unknown thumbprint yields null metadata rather than an exception.
            Assert.Null(new PublicMailKeyReference("00", KeyType.X509Certificate, service, 3).Metadata.Value);
            Assert.Throws<ArgumentNullException>(() => new PublicMailKeyReference("", KeyType.X509Certificate, service, 3));
            // KeyType.None fails only when the metadata is read, not at construction.
            Assert.Throws<InvalidOperationException>(() => new PublicMailKeyReference("00", KeyType.None, service, 3).Metadata.Value);
        }

        [Fact]
        public void SignerInfoGivesTheMessageTrackingSummary()
        {
            var certificate = Create("CN=Signer", extend: San("signer@example.com"));
            var signer = new SMimeSignerInfo(certificate, SMimeSignatureType.Detached, MessageIntegrityCheckAlgorithm.Sha256, new[] { X509ChainStatusFlags.UntrustedRoot });
            var summary = signer.ToMessageTrackSummary();

            // The summary takes the thumbprint, the 2048-bit RSA size from Create and the key type
            // from the certificate.
            Assert.Equal((certificate.Thumbprint, 2048, X509CertificateKeyType.Rsa), (summary.Certificate.Thumbprint, summary.Certificate.KeySize, summary.Certificate.PublicKeyType));
            Assert.Equal(new[] { "signer@example.com" }, summary.EmailAddresses.Select(a => a.Address));
            Assert.Equal((SMimeSignatureType.Detached, MessageIntegrityCheckAlgorithm.Sha256), (summary.SignatureType, summary.MessageIntegrityCheckAlgorithm));
            // A signer known by its certificate has no subject identifier.
            Assert.Null(summary.SubjectIdentifier);

            var identifier = new SubjectIdentifier("CN=Ca", new CertificateSerialNumber(new byte[] { 1 }));
            // The identifier prints as issuer name, colon, hex serial.
            Assert.Equal("CN=Ca:01", identifier.ToString());
            var unknown = new SMimeSignerInfo(identifier, SMimeSignatureType.Opaque, MessageIntegrityCheckAlgorithm.Sha1, new X509ChainStatusFlags[0]).ToMessageTrackSummary();
            // A signer known only by issuer and serial has no certificate and no addresses.
            Assert.Equal((null, "CN=Ca:01"), (unknown.Certificate, unknown.SubjectIdentifier.ToString()));
            Assert.Empty(unknown.EmailAddresses);
        }

        [Fact]
        public void WindowsOnlyPathsDoNotThrowForSoftwareKeys()
        {
            var rsa = Create("CN=Software");
            var ec = Create("CN=Software", ec: true);
            // Keys generated in memory are software keys: not on hardware, and exportable while
            // the private key is attached.
            Assert.False(rsa.IsOnHardwareDevice());
            Assert.True(rsa.IsPrivateKeyExportable() && ec.IsPrivateKeyExportable());
            // The public-only copy has no private key, so nothing is exportable.
            Assert.False(PublicOnly(rsa).IsPrivateKeyExportable());
            Assert.False(Fips.IsEnabled);
            Assert.True(rsa.GetRSAPublicKey().IsEncryptionKey());
        }

        /// <summary>
        /// Only the validity dates matter for KeyValidity filters; the other members return null.
        /// </summary>
        private sealed class CertificateInfo : IX509CertificateInfo
        {
            public CertificateInfo(DateTime notBefore, DateTime notAfter)
            {
                NotBefore = notBefore;
                NotAfter = notAfter;
            }

            public string Thumbprint => null;

            public DateTime NotBefore { get; }

            public DateTime NotAfter { get; }

            public Lazy<byte[]> SerializedCertificate => null;

            public IEnumerable<ISubjectAlternativeName> AlternativeNames => null;
        }

        /// <summary>
        /// Serves one certificate by exact thumbprint match and returns null for any other.
        /// </summary>
        private sealed class CertificateService : ICertificateService
        {
            private readonly X509Certificate2 _Certificate;

            public CertificateService(X509Certificate2 certificate)
            {
                _Certificate = certificate;
            }

            public (int, string, CertificateStoreId, CertificateStoreLocations) LastSearch { get; private set; }

            public X509Certificate2 FindX509CertificateByThumbprint(int tenantId, string thumbprint, CertificateStoreId storeId, bool? isPrivateKeyRequired = null,
                                                                    CertificateStoreLocations storeLocations = CertificateStoreLocations.Service)
            {
                // Records the tenant-scoped arguments, then delegates to the overload without
                // tenant.
                LastSearch = (tenantId, thumbprint, storeId, storeLocations);
                return FindX509CertificateByThumbprint(thumbprint, storeId, isPrivateKeyRequired, storeLocations);
            }

            public X509Certificate2 FindX509CertificateByThumbprint(string thumbprint, CertificateStoreId storeId, bool? isPrivateKeyRequired = null,
                                                                    CertificateStoreLocations storeLocations = CertificateStoreLocations.Service)
                => thumbprint == _Certificate.Thumbprint ? _Certificate : null;

            /// <summary>
            /// No PGP keys are served.
            /// </summary>
            public IPgpKey FindPgpKeyByFootPrint(int tenantId, string footprint, CertificateStoreId storeId) => null;
        }
    }
}
