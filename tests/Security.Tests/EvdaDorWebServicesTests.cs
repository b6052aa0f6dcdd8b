/*
 * Tests how certificate-enrollment provider configurations are converted to their configuration
 * elements and back, and how the web-service and identity sections are read and saved. A table
 * holds one configuration per provider type, plus three PGP configurations with different key
 * settings. Each entry goes to an element and back through a certificate service stub whose
 * lookups return null. The entry must then serialize to the same JSON, with type names included,
 * as the original. Other tests open the sections on an empty config file, save changes and reread
 * them, and check the identity factory rules and the mapping from purpose to key usage.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Brarebex.EvdaDor.Cryptography.Sectigo;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.Cryptography;
using Brarebex.EvdaDor.WebServices;
using Newtonsoft.Json;
using Security.Tests.Helpers;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorWebServicesTests
    {
        /// <summary>
        /// Every lookup returns null, so converting back cannot resolve any stored certificate or
        /// PGP key.
        /// </summary>
        private sealed class CertificateService : ICertificateService
        {
            public X509Certificate2 FindX509CertificateByThumbprint(int tenantId, string thumbprint, CertificateStoreId storeId, bool? isPrivateKeyRequired = null, CertificateStoreLocations storeLocations = CertificateStoreLocations.Service) => null;
            public X509Certificate2 FindX509CertificateByThumbprint(string thumbprint, CertificateStoreId storeId, bool? isPrivateKeyRequired = null, CertificateStoreLocations storeLocations = CertificateStoreLocations.Service) => null;
            public IPgpKey FindPgpKeyByFootPrint(int tenantId, string footprint, CertificateStoreId storeId) => null;
        }

        /// <summary>
        /// Key entries are marked NotFound, which matches what the null-returning certificate
        /// service yields on the way back.
        /// </summary>
        private static SerializedKeyEntry Key(string thumbprint, KeyType type) => new SerializedKeyEntry { Thumbprint = thumbprint, KeyType = type, LoadResult = CertificateLoadResult.NotFound };

        /// <summary>
        /// Each provider type with the values that its configuration element stores.
        /// </summary>
        private static readonly CertificateEnrollmentProviderConfiguration[] Providers =
        {
            new SwissSignCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "Swiss", OperatorCertificate = Key("AB12", KeyType.X509Certificate), Account = "acc", Product = "prod",
                ProductType = SwissSignProductType.Gold, OrganizationOverride = "Org", CountryOverride = "CH", PublishToOpenKeys = true, UseLegacyUrl = true },
            new DTrustCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "DT", OperatorCertificate = Key("CD34", KeyType.X509Certificate), CertificateTemplateName = "ADVANCED_TEAM_ID_1",
                CityOverride = "Berlin", StateOrProvinceOverride = "BE", DepartmentOverride = "IT", OrganizationOverride = "Org", PublishToOpenKeys = true },
            new DigiCertCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "DC", OrganizationId = 12, ProductId = "p1", ApiKeySecretId = 5, ValidityInYears = 2, PublishToOpenKeys = true },
            new GlobalSignCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "GS", Username = "u", Password = "p", ProfileId = "pr", ProductCode = GlobalSignProductCode.Department, ValidityInYears = 3 },
            new GlobalSignAtlasCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "Atlas", ProviderStatus = ProviderStatus.LoginInvalid, ApiKey = "k", ApiSecretId = 4, MTlsCertificateThumbprint = "EF56",
                ValidityInMonth = 6, CityOverride = "Hamburg", CountryOverride = "DE", DepartmentOverride = "IT", OrganizationOverride = "Org", StateOrProvinceOverride = "HH", PublishToOpenKeys = true, OmitNames = true, PseudoPrefix = "PN" },
            new SectigoCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "Sectigo", ProviderStatus = ProviderStatus.ConfigurationInvalid, Username = "u", SecretId = 9, CustomerUri = "cust",
                SectigoOrganizationId = 1, SectigoOrganizationName = "Org", SectigoProfileId = 2, SectigoProfileName = "Profile", SectigoKeyType = SectigoKeyType.EcP384, ServiceUrlOverride = "https://sectigo.example/",
                Validity = 365, PublishToOpenKeys = true, OmitNames = true, PseudoPrefix = "PN" },
            new AcmeTlsCertificateProviderConfiguration { Id = Guid.NewGuid(), Name = "Acme", LoginToken = "token" },
            new Office365IdentityCertificateProviderConfiguration { Id = Guid.NewGuid(), Name = "O365" },
            new DfnCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "DFN", OperatorCertificateThumbprint = "0A0B", CaName = "ca", RegistrationAuthorityId = 7,
                CertificateRole = "role", RevocationPasswordHash = new byte[] { 1, 2, 3 }, PublishToDfnDirectory = true, DepartmentOverride = "IT", OrganizationOverride = "Org", CityOverride = "Jena",
                StateOrProvinceOverride = "TH", PublishToOpenKeys = true },
            new SslPlusCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "SslPlus", ApiKeySecretId = 3, ProductId = 8, ProductName = "prod",
                ProductCaName = "ca", Years = 2, DepartmentOverride = "IT", OrganizationOverride = "Org", CityOverride = "Bonn", StateOrProvinceOverride = "NW", PublishToOpenKeys = true },
            new PgpKeyCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "PGP RSA", KeyValidity = PgpKeyValidity.TwoYears, SigningKey = Key("1234", KeyType.PgpKey),
                PublishToOpenKeys = true, KeyConfiguration = new RsaPgpKeyConfiguration { KeySize = 3072 } },
            new PgpKeyCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "PGP DSA", KeyValidity = PgpKeyValidity.OneYear, SigningKey = Key("5678", KeyType.PgpKey),
                KeyConfiguration = new DsaWithElgamalPgpKeyConfiguration { SignatureKeySize = 2048, EncryptionKeySize = 4096 } },
            new PgpKeyCertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "PGP ECC", KeyValidity = PgpKeyValidity.Infinite, SigningKey = Key("9ABC", KeyType.PgpKey), KeyConfiguration = new EccKeyConfiguration() },
            new WindowsCACertificateEnrollmentProviderConfiguration { Id = Guid.NewGuid(), Name = "CA", CertificateAuthority = "ca", DnsHostName = "ca.example.com", KeySize = 2048, TemplateName = "User",
                CountryOverride = "DE", OrganizationOverride = "Org", DepartmentOverride = "IT", CityOverride = "Kiel", PublishToOpenKeys = true },
        };

        [Fact]
        public void EveryProviderTypeConvertsToItsElementAndBack()
        {
            // TypeNameHandling.Objects writes the concrete type of each object, including nested
            // key configurations, so the JSON comparison also checks types.
            var settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Objects };
            foreach (var provider in Providers)
            {
                var back = provider.ConvertToConfigurationElement().ConvertToWebServiceConfiguration(new CertificateService());
                // Comparing the serialized JSON checks every serialized property at once. Any
                // value the element fails to store shows up as a difference.
                Assert.Equal(JsonConvert.SerializeObject(provider, settings), JsonConvert.SerializeObject(back, settings));
            }

            var element = (DTrustCertificateProviderConfigurationElement)Providers[1].ConvertToConfigurationElement();
            // The template name "ADVANCED_TEAM_ID_1" of the D-Trust entry is expected to map to
            // AdvancedTeamId.
            Assert.Equal(DTrustCertificateEnrollmentTemplateType.AdvancedTeamId, element.InferTemplateTypeFromProductName());
            // A provider type with no matching element makes the conversion throw
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => new UnknownProvider().ConvertToConfigurationElement());
        }

        private sealed class UnknownProvider : CertificateEnrollmentProviderConfiguration
        {
        }

        [Fact]
        public void WebServiceAndIdentitySectionsReadAndSave()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration/>");
            var manager = new FileConfigurationManager(file);

            // The empty config file has no section, so OpenOrCreate creates one with its defaults,
            // such as port 6060.
            var webServices = WebServiceConfigurationSection.OpenOrCreate(manager);
            Assert.Equal(6060, webServices.Port);
            webServices.PermittedClientCertificates.Add(new PermittedClientCertificateElement { SubjectName = "CN=Admin", CertificateThumbprint = "ab12" });
            var identity = IdentityConfigurationSection.OpenOrCreate(manager);
            // A newly created identity section defaults to OnPremise.
            Assert.Equal(IdentityProviderType.OnPremise, identity.Type);
            identity.Type = IdentityProviderType.Cloud;
            identity.StackId = 3;
            manager.Save();

            var read = new FileConfigurationManager(file);
            // The entry key is the upper-cased subject name and thumbprint joined by "; ". So
            // "CN=Admin" and "ab12" give "CN=ADMIN; AB12".
            Assert.Equal("CN=ADMIN; AB12", WebServiceConfigurationSection.OpenOrCreate(read).PermittedClientCertificates.Single().Key);
            var exported = IdentityConfigurationSection.OpenOrCreate(read).Export();
            Assert.Equal((IdentityProviderType.Cloud, (int?)3), (exported.Type, exported.StackId));
        }

        [Fact]
        public void IdentityConfigurationAndCertificatePurposes()
        {
            // A missing or zero stack id is rejected with ArgumentException. The next lines show
            // that 2 is accepted and stored.
            Assert.Throws<ArgumentException>(() => IdentityConfiguration.CreateForCloud("login", "identity", null));
            Assert.Throws<ArgumentException>(() => IdentityConfiguration.CreateForCloud("login", "identity", 0));
            var cloud = IdentityConfiguration.CreateForCloud("login", "identity", 2);
            Assert.Equal((IdentityProviderType.Cloud, "login", "identity", (int?)2), (cloud.Type, cloud.LoginEndpoint, cloud.IdentityEndpoint, cloud.StackId));
            Assert.Equal(IdentityProviderType.OnPremise, IdentityConfiguration.CreateForOnPremise(new Uri("https://portal.example.com/")).Type);

            var purposes = new[] { CertificatePurpose.EmailEncryption, CertificatePurpose.EmailSigning, CertificatePurpose.ClientAuthentication };
            // The key usages of the three purposes are combined into one flags value, which here
            // is KeyEncipherment plus DigitalSignature.
            Assert.Equal(X509KeyUsageFlags.KeyEncipherment | X509KeyUsageFlags.DigitalSignature, purposes.MapToKeyUsage());
            // One OID is returned per purpose, in input order. The two email purposes map to the
            // same OID, so duplicates are kept.
            Assert.Equal(new[] { "1.3.6.1.5.5.7.3.4", "1.3.6.1.5.5.7.3.4", "1.3.6.1.5.5.7.3.2" }, purposes.MapToExtendedKeyUsage().Select(o => o.Value));
            // ToList forces the sequence to be enumerated, so an exception raised only during
            // iteration still happens inside the lambda.
            Assert.Throws<InvalidEnumArgumentException>(() => new[] { CertificatePurpose.None }.MapToExtendedKeyUsage().ToList());
        }
    }
}
