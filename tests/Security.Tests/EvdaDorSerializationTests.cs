/*
 * Tests the JSON converters and configuration-file sections of the archiving, certificate and
 * theme code by writing values out and reading them back. Most checks serialize through the shared
 * settings from JsonSerializerSettingsFactory, deserialize, and compare the fields that matter.
 * For archive connectors, the tests also check that the concrete type of each polymorphic
 * configuration survives the round trip and that an unlisted type name is refused. The
 * configuration-section test writes a config file to the temp folder, opens it through
 * FileConfigurationManager, saves a change and reopens the file with a fresh manager. The theme
 * test converts between the configuration element and the transfer object, using delegates that
 * load and store the logo bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Brarebex.EvdaDor.Archiving;
using Brarebex.EvdaDor.Archiving.Data;
using Brarebex.EvdaDor.Serialization;
using Brarebex.EvdaDor.Theme;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Text;
using Newtonsoft.Json;
using Security.Tests.Helpers;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorSerializationTests
    {
        /// <summary>
        /// One settings instance is shared by the tests in this class, so every round trip here
        /// goes through the same converters.
        /// </summary>
        private static readonly JsonSerializerSettings _Settings = JsonSerializerSettingsFactory.Create();

        [Fact]
        public void CertificatesAndSerialNumbersRoundTripThroughTheConverters()
        {
            using var key = RSA.Create(2048);
            using var certificate = new CertificateRequest("CN=json", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1).CreateSelfSigned(DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddDays(1));
            // The certificate is created with its RSA key, so the JSON form must carry the private
            // key for HasPrivateKey to stay true after reading it back.
            var withKey = JsonConvert.DeserializeObject<X509Certificate2>(JsonConvert.SerializeObject(certificate, _Settings), _Settings);
            Assert.Equal((certificate.Thumbprint, true), (withKey.Thumbprint, withKey.HasPrivateKey));
            // Building a certificate from RawData alone drops the private key, so this round trip
            // must keep the thumbprint and report HasPrivateKey as false.
            var publicOnly = JsonConvert.DeserializeObject<X509Certificate2>(JsonConvert.SerializeObject(new X509Certificate2(certificate.RawData), _Settings), _Settings);
            Assert.Equal((certificate.Thumbprint, false), (publicOnly.Thumbprint, publicOnly.HasPrivateKey));

            var serial = new CertificateSerialNumber(new byte[] { 0x0A, 0x1B });
            // Bytes 0x0A and 0x1B are written as the two-digit uppercase hex pairs "0A" and "1B",
            // joined into one JSON string.
            Assert.Equal("\"0A1B\"", JsonConvert.SerializeObject(serial, _Settings));
            Assert.Equal(serial, JsonConvert.DeserializeObject<CertificateSerialNumber>("\"0A1B\"", _Settings));
            // The reader also accepts a second text form, which the test expects to yield the same
            // serial as the hex form.
            Assert.Equal(serial, JsonConvert.DeserializeObject<CertificateSerialNumber>("\"Chs=\"", _Settings));
            // A JSON null read as the nullable type yields null rather than an exception.
            Assert.Null(JsonConvert.DeserializeObject<CertificateSerialNumber?>("null", _Settings));
            // Text that is not a valid serial in any accepted form makes the converter fail, and
            // Json.NET wraps the failure in JsonSerializationException.
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<CertificateSerialNumber>("\"not a serial!\"", _Settings));
        }

        [Fact]
        public void ArchiveConnectorRoundTripsWithItsConfigurationTypesAndRefusesUnknownTypes()
        {
            // The list holds one profile of each kind, so reading it back can show that each
            // profile keeps its own concrete type.
            var profiles = new List<ArchiveProfileConfiguration>
            {
                new FileSystemArchiveProfileConfiguration("all", new[] { "t1" }, ArchiveEmails.Complete, ArchiveEmails.None, true, new[] { new PropertyMapping("Subject", "Title") },
                                                          "mails", RetentionBehavior.DeleteAfterRetentionPeriod, 12, true, ArchiveTriggers.Delivered, null),
                new MailboxArchiveProfileConfiguration("forward", null, ArchiveEmails.None, ArchiveEmails.Complete, "archive@example.com", false, null, ArchiveTriggers.Rejected),
            };
            // Tenant 3, id 4 and the name "fs" are checked after the round trip, together with the
            // configuration's folder path.
            var json = JsonConvert.SerializeObject(new ArchiveConnector(3, 4, "fs", new FileSystemArchiveConnectorConfiguration("fs", profiles, @"D:\Archive")), _Settings);

            var read = JsonConvert.DeserializeObject<ArchiveConnector>(json, _Settings);
            Assert.Equal((3, 4, "fs"), (read.TenantId, read.Id, read.Name));
            var configuration = Assert.IsType<FileSystemArchiveConnectorConfiguration>(read.Configuration);
            Assert.Equal(@"D:\Archive", configuration.Path);
            // Both the order and the runtime types of the profiles must survive, so the JSON has
            // to record which profile class each entry was.
            Assert.Equal(new[] { typeof(FileSystemArchiveProfileConfiguration), typeof(MailboxArchiveProfileConfiguration) }, configuration.Profiles.Select(p => p.GetType()));
            var fileSystem = (FileSystemArchiveProfileConfiguration)configuration.Profiles[0];
            Assert.Equal(("mails", 12, ArchiveTriggers.Delivered, "Title"), (fileSystem.ArchiveFolder, fileSystem.RetentionPeriodInMonths, fileSystem.InboundTriggers.Value, fileSystem.PropertyMappings.Single().ArchiveProperty));
            Assert.Equal("archive@example.com", ((MailboxArchiveProfileConfiguration)configuration.Profiles[1]).MailAddress);

            // The configuration's type name in the JSON is swapped for a framework type outside
            // the archive configuration types.
            var foreign = json.Replace("\"FileSystemArchiveConnectorConfiguration\"", "\"System.IO.FileInfo, System.IO.FileSystem\"");
            // If the type name did not appear as a quoted string, the replacement would do nothing
            // and the refusal below would not be tested.
            Assert.NotEqual(json, foreign);
            var refused = Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<ArchiveConnector>(foreign, _Settings));
            // The inner InvalidOperationException shows that the type was rejected by the
            // settings' own type check, not by a general parse error.
            Assert.IsType<InvalidOperationException>(refused.InnerException);
        }

        [Fact]
        public void ArchiveSectionReadsAndSavesConnectionsAndProfiles()
        {
            // A fresh GUID in the file name keeps parallel test runs from writing to the same
            // config file.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            // The section is registered under configSections with this assembly's type, so the
            // configuration system can build ArchiveConfigurationSection from the XML.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>"
                                    + $"<section name=\"brarebex.evdador.archiving\" type=\"{typeof(ArchiveConfigurationSection).FullName}, Brarebex.EvdaDor\"/></configSections>"
                                    + "<brarebex.evdador.archiving><connections><fileSystem name=\"fs\" path=\"D:\\Archive\"><profiles>"
                                    + "<fileSystemProfile name=\"all\" archiveFolder=\"mails\" retentionBehavior=\"DeleteAfterRetentionPeriod\" retentionPeriodInMonths=\"12\" inboundTriggers=\"Delivered, Rejected\">"
                                    + "<targets><target match=\"*@example.com\"/></targets><propertyMapping><property gatewayRoleProperty=\"Subject\" archiveProperty=\"Title\"/></propertyMapping>"
                                    + "</fileSystemProfile></profiles></fileSystem></connections><fileSystemArchiveCleanup interval=\"1.00:00:00\"/>"
                                    + "<additionalHeaderFields><add value=\"X-Archive\"/></additionalHeaderFields></brarebex.evdador.archiving></configuration>");
            var manager = new FileConfigurationManager(file);

            var section = ArchiveConfigurationSection.Open(manager);
            var connection = Assert.IsType<FileSystemArchiveConfigurationElement>(section.Connections.Single());
            Assert.Equal(("fs", @"D:\Archive"), (connection.Name, connection.Path));
            var profile = Assert.IsType<FileSystemArchiveProfileConfigurationElement>(connection.Profiles.Single());
            // The attribute "Delivered, Rejected" parses into the combined flags value.
            // OutboundTriggers is absent from the XML and so reads as null, and IsEnabled is not
            // set and reads as true.
            Assert.Equal(("mails", 12, ArchiveTriggers.Delivered | ArchiveTriggers.Rejected, (ArchiveTriggers?)null, true), (profile.ArchiveFolder, profile.RetentionPeriodInMonths, profile.InboundTriggers.Value, profile.OutboundTriggers, profile.IsEnabled));
            Assert.Equal(("*@example.com", "Title"), (profile.Targets.Single().Match, profile.PropertyMapping.Single().ArchiveProperty));
            // The interval text "1.00:00:00" is a TimeSpan of one day.
            Assert.Equal((TimeSpan.FromDays(1), "X-Archive"), (section.FileSystemArchiveCleanup.Interval.Value, section.AdditionalHeaderFields.Single().Value));

            var mailbox = new MailboxArchiveConnectionConfigurationElement { Name = "mb" };
            mailbox.Profiles.Add(new MailboxArchiveProfileConfigurationElement { Name = "forward", MailAddress = "archive@example.com" });
            section.Connections.Add(mailbox);
            // Save writes the added mailbox connection back to the file that the manager opened.
            manager.Save();
            // A new manager reads the file from disk again, so the check below sees what was saved
            // and not the section held in memory.
            var saved = ArchiveConfigurationSection.Open(new FileConfigurationManager(file));
            Assert.Equal(new[] { typeof(FileSystemArchiveConfigurationElement), typeof(MailboxArchiveConnectionConfigurationElement) }, saved.Connections.Select(c => c.GetType()));
        }

        [Fact]
        public void ThemeConvertsBetweenElementAndTransferObjectAndIsReplicated()
        {
            var element = new TemplateThemeConfigurationElement { FontSize = "14px", LogoAlignment = LogoAlignment.Right, LogoPath = "logo.png" };
            // The loader delegate turns LogoPath into bytes, so "logo.png" becomes the two-byte
            // logo. FontFamily is not set on the element and comes back as the default
            // "Calibri,Verdana,Arial".
            var theme = element.ToConfiguration(path => path == "logo.png" ? new byte[] { 1, 2 } : null);
            Assert.Equal(("14px", "Calibri,Verdana,Arial", LogoAlignment.Right), (theme.FontSize, theme.FontFamily, theme.LogoAlignment));
            Assert.Equal(new byte[] { 1, 2 }, theme.Logo);
            string saved = null;
            // The saver delegate gets the logo bytes and returns the path to store. With two bytes
            // it returns "saved-2", which becomes LogoPath.
            var back = theme.ToConfigurationElement(logo => saved = "saved-" + logo.Length);
            Assert.Equal(("saved-2", "saved-2", "14px", LogoAlignment.Right), (saved, back.LogoPath, back.FontSize, back.LogoAlignment));
            // With no logo, the loader returns null and the saver must not be called (it throws if
            // called), and LogoPath stays null.
            Assert.Null(new TemplateThemeConfigurationElement().ToConfiguration(_ => null).ToConfigurationElement(_ => throw new InvalidOperationException()).LogoPath);

            var replicated = new ReplicatedTheme(7, 1, "Arial", "12px", "#000000", "#C01B1B", "#d2d6d9", "#F8F8F8", "#ffffff", LogoAlignment.Left, "image/png", new byte[] { 3 });
            // This round trip uses Json.NET's default settings instead of the shared ones, so the
            // artifact has to serialize without the custom converters.
            var artifact = JsonConvert.DeserializeObject<ReplicatedThemeArtifact>(JsonConvert.SerializeObject(new ReplicatedThemeArtifact(replicated)));
            Assert.Equal((7, 1, "12px", LogoAlignment.Left, "image/png"), (artifact.TenantId, artifact.Id, artifact.FontSize, artifact.LogoAlignment, artifact.LogoMimeType));
            Assert.Equal(new byte[] { 3 }, artifact.Logo);
        }
    }
}
