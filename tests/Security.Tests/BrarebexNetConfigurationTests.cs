/*
 * Tests email address parsing, subnet matching and the configuration classes, which read and write
 * XML files through FileConfigurationManager. The sample section and connection types at the end
 * define the schema used in the tests. That schema includes a collection that picks an element
 * type from the element name, and properties whose type converters encrypt values. Each test
 * writes its own temporary config file, edits it through the manager, saves it, and loads it again
 * with a new manager to check what was stored.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using Brarebex.Configuration;
using Brarebex.Net;
using Security.Tests.Helpers;
using Xunit;

namespace Security.Tests
{
    public class BrarebexNetConfigurationTests
    {
        /// <summary>
        /// A GUID in the file name keeps every test's temporary config file separate.
        /// </summary>
        private static string WriteConfig(string sections)
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration>" + sections + "</configuration>");
            return file;
        }

        [Fact]
        public void ParsesAndComparesEmailAddresses()
        {
            // Parsed addresses compare and hash the same whatever their case, while ToString
            // lowercases only the domain and keeps the local part as written.
            var address = EmailAddress.Parse("Bob@Example.COM");
            Assert.True(address == EmailAddress.Parse("bob@example.com"));
            Assert.Equal(EmailAddress.Parse("bob@example.com").GetHashCode(), address.GetHashCode());
            Assert.Equal(("example.com", "Bob@example.com"), (address.Domain, address.ToString()));
            // With the last argument false, an address with a display name is rejected like one
            // with no at sign.
            Assert.False(EmailAddress.TryParse("no-at-sign", out _, false));
            Assert.False(EmailAddress.TryParse("A <a@x.de>", out _, false));
            Assert.Throws<FormatException>(() => EmailAddress.Parse("no-at-sign"));
            // With the last argument true, an empty string parses successfully as
            // EmailAddress.Empty.
            Assert.True(EmailAddress.TryParse("", out var empty, true) && empty == EmailAddress.Empty && !empty.IsNotNullOrEmpty());

            // Extract splits a comma list, and entries with no display name get an empty string.
            var list = EmailAddressWithDisplayName.Extract("\"A\" <a@x.de>, b@y.de").ToList();
            Assert.Equal(new[] { ("A", "a@x.de"), ("", "b@y.de") }, list.Select(a => (a.DisplayName, a.MailAddress.Address)));
            Assert.Null(EmailAddressWithDisplayName.Parse("Only A Name").MailAddress);
            // Input that is only whitespace returns the shared Empty instance itself.
            Assert.Same(EmailAddressWithDisplayName.Empty, EmailAddressWithDisplayName.Parse(" "));
        }

        [Fact]
        public void SubnetContainsAddressesOfItsNetwork()
        {
            var subnet = new Subnet(IPAddress.Parse("192.0.2.7"), 24);
            Assert.True(subnet.Contains(IPAddress.Parse("192.0.2.200")));
            Assert.False(subnet.Contains(IPAddress.Parse("198.51.100.1")));
            // An IPv4-mapped IPv6 address is not treated as contained in an IPv4 subnet.
            Assert.False(subnet.Contains(IPAddress.Parse("::ffff:c000:207")));
            Assert.Equal(new Subnet(IPAddress.Parse("192.0.2.0"), (int?)24), subnet);
            Assert.Equal("192.0.2.0/24", subnet.ToString());

            // Only the first 64 bits are compared, so the :2 network matches and :3 does not.
            var v6 = new Subnet(IPAddress.Parse("2001:db8:1:2::"), 64);
            Assert.True(v6.Contains(IPAddress.Parse("2001:db8:1:2:ffff::1")));
            Assert.False(v6.Contains(IPAddress.Parse("2001:db8:1:3::1")));
            // A null prefix length matches the single address itself.
            Assert.True(new Subnet(IPAddress.Parse("192.0.2.7"), null).Contains(IPAddress.Parse("192.0.2.7")));
        }

        [Fact]
        public void DynamicCollectionSavesAndReadsBackItemTypes()
        {
            // Elements named http and smtp map to their registered types, and the unregistered
            // "add" goes through OnUnknownElement.
            var file = WriteConfig("<configSections><section name=\"sample\" type=\"Security.Tests.SampleSection, Security.Tests\"/></configSections>"
                                   + "<sample><connections><http name=\"web\" url=\"https://a.example\"/><smtp name=\"mail\" sender=\"a@x.de\"/>"
                                   + "<add name=\"old\" url=\"https://old.example\"/></connections>"
                                   + "<stopWords><add value=\"spam\"/></stopWords><notifications><add id=\"n1\" isEnabled=\"true\"/></notifications></sample>");
            var manager = new FileConfigurationManager(file);
            var section = manager.GetSection<SampleSection>("sample");
            // Order is kept, and the "add" entry comes back as an HttpConnection.
            Assert.Equal(new[] { typeof(HttpConnection), typeof(SmtpConnection), typeof(HttpConnection) }, section.Connections.Select(c => c.GetType()));
            Assert.True(section.Connections.TryGet("mail", out var mail));
            Assert.Equal(EmailAddress.Parse("a@x.de"), ((SmtpConnection)mail).Sender);

            ((SmtpConnection)mail).Sender = EmailAddress.Parse("b@y.de");
            section.Connections.Add(new SmtpConnection { Name = "new", Sender = EmailAddress.Parse("c@z.de") });
            section.StopWords.Add(new StringConfigurationElement { Value = "viagra" });
            section.Notifications.Single().IsEnabled = false;
            manager.Save();

            // On save, the "add" entry is written under its type's element name "http".
            Assert.Matches("<http [^>]*name=\"old\"", File.ReadAllText(file));
            var read = new FileConfigurationManager(file).GetSection<SampleSection>("sample");
            Assert.Equal(new[] { ("web", typeof(HttpConnection)), ("mail", typeof(SmtpConnection)), ("old", typeof(HttpConnection)), ("new", typeof(SmtpConnection)) },
                         read.Connections.Select(c => (c.Name, c.GetType())));
            Assert.Equal(new[] { "https://a.example", "b@y.de", "https://old.example", "c@z.de" },
                         read.Connections.Select(c => c is SmtpConnection smtp ? smtp.Sender.Address : ((HttpConnection)c).Url));
            Assert.Equal(new[] { "spam", "viagra" }, read.StopWords.Select(s => s.Value));
            Assert.False(read.Notifications.Single().IsEnabled);
        }

        [Fact]
        public void ExportAndImportCopyValues()
        {
            var source = new UserNotificationConfigurationElement { Id = "n1", IsEnabled = true };
            var target = new UserNotificationConfigurationElement();
            // Import copies the source's values into the target.
            target.Import(source);
            Assert.Equal(("n1", true), (target.Id, target.IsEnabled));

            var connection = new HttpConnection { Name = "web", Url = "https://a.example" };
            connection.Hosts.Add(new StringConfigurationElement { Value = "a.example" });
            // Export returns a copy with its own Hosts collection, so adding to the copy leaves
            // the original's single host unchanged.
            var copy = (HttpConnection)connection.Export();
            copy.Hosts.Add(new StringConfigurationElement { Value = "b.example" });
            Assert.Equal(("web", "https://a.example"), (copy.Name, copy.Url));
            Assert.Equal(new[] { "a.example", "b.example" }, copy.Hosts.Select(h => h.Value));
            Assert.Equal("a.example", connection.Hosts.Single().Value);
        }

        [Fact]
        public void ProtectedValuesAreWrittenEncryptedAndReadBackPlain()
        {
            var file = WriteConfig("");
            var manager = new FileConfigurationManager(file);
            // CreateSection adds a new section to a config file that has no sections yet.
            manager.CreateSection("sample", new SampleSection { Password = "Secr3t!", Key = new byte[] { 1, 2, 3 } });
            manager.Save();

            var xml = new XmlDocument();
            xml.Load(file);
            var stored = ((XmlElement)xml.SelectSingleNode("/configuration/sample")).GetAttribute("password");
            Assert.NotEqual("", stored);
            // The password is stored in a non-empty attribute, and the plain text appears nowhere
            // in the file.
            Assert.DoesNotContain("Secr3t!", File.ReadAllText(file));

            var read = new FileConfigurationManager(file).GetSection<SampleSection>("sample");
            Assert.Equal("Secr3t!", read.Password);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.Key);
            // Changes one bit in byte 20 of the decoded stored value; converting it must throw
            // rather than return other text.
            var tampered = Convert.ToBase64String(Convert.FromBase64String(stored).Select((b, i) => i == 20 ? (byte)(b ^ 1) : b).ToArray());
            Assert.ThrowsAny<Exception>(() => new DpapiProtectedStringConverter().ConvertFromInvariantString(tampered));
        }
    }

    /// <summary>
    /// Maps each property to an attribute or child element of the sample section; Password and Key
    /// are converted through encrypting type converters.
    /// </summary>
    public sealed class SampleSection : ConfigurationSection
    {
        [ConfigurationProperty("connections")]
        public SampleConnectionCollection Connections => (SampleConnectionCollection)this["connections"];

        [ConfigurationProperty("stopWords")]
        public StringElementCollection StopWords => (StringElementCollection)this["stopWords"];

        [ConfigurationProperty("notifications")]
        public UserNotificationConfigurationElementCollection Notifications => (UserNotificationConfigurationElementCollection)this["notifications"];

        [ConfigurationProperty("password"), TypeConverter(typeof(DpapiProtectedStringConverter))]
        public string Password { get => (string)this["password"]; set => this["password"] = value; }

        [ConfigurationProperty("key"), TypeConverter(typeof(DpapiProtectedByteArrayConverter))]
        public byte[] Key { get => (byte[])this["key"]; set => this["key"] = value; }
    }

    public abstract class SampleConnection : SerializableConfigurationElement
    {
        /// <summary>
        /// Name is the element key, which the collection uses for TryGet.
        /// </summary>
        [ConfigurationProperty("name", IsKey = true)]
        public string Name { get => (string)this["name"]; set => this["name"] = value; }
    }

    public sealed class HttpConnection : SampleConnection
    {
        /// <summary>
        /// The element name written on save, matching the name registered in the collection.
        /// </summary>
        public override string ConfigurationElementName => "http";

        [ConfigurationProperty("url")]
        public string Url { get => (string)this["url"]; set => this["url"] = value; }

        [ConfigurationProperty("hosts")]
        public StringElementCollection Hosts => (StringElementCollection)this["hosts"];
    }

    public sealed class SmtpConnection : SampleConnection
    {
        public override string ConfigurationElementName => "smtp";

        [ConfigurationProperty("sender"), TypeConverter(typeof(EmailAddressTypeConverter))]
        public EmailAddress Sender { get => (EmailAddress)this["sender"]; set => this["sender"] = value; }
    }

    public sealed class SampleConnectionCollection : DynamicConfigurationElementCollection<SampleConnection, string>
    {
        /// <summary>
        /// Registering both types maps the element names http and smtp to their classes.
        /// </summary>
        static SampleConnectionCollection()
        {
            RegisterType<HttpConnection>("http");
            RegisterType<SmtpConnection>("smtp");
        }

        /// <summary>
        /// Keys elements by Name, which TryGet("mail") relies on.
        /// </summary>
        protected override object GetElementKey(SampleConnection element) => element.Name;

        /// <summary>
        /// Reads a plain "add" element as an HttpConnection, which is how older entries load; other
        /// unknown names give null.
        /// </summary>
        protected override SerializableConfigurationElement OnUnknownElement(string elementName, XmlReader reader)
            => elementName == "add" ? new HttpConnection() : null;
    }
}
