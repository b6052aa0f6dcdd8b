/*
 * Writes temporary .config files and reads them back through FileConfigurationManager to check the
 * product's configuration sections and elements. It covers defaults for absent attributes, element
 * names that pick the item type in typed lists, derived keys and endpoint URLs, e-mail and IP rule
 * matching, tolerance of old child elements, element export and import, and password protection on
 * save. WriteConfig declares each section by its type, and RelaySection gathers three collections
 * under one section. Several tests save and then open the file with a new manager, so what is
 * checked is what reached the file.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.Diagnostics;
using Brarebex.EvdaDor.ServiceConfiguration;
using Brarebex.Net;
using Security.Tests.Helpers;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorConfigurationTests
    {
        /// <summary>
        /// Each section is declared as "FullName, AssemblyName", the type form System.Configuration
        /// needs to create the section. The caller supplies the section bodies as ready XML.
        /// </summary>
        private static string WriteConfig(string sections, params (string Name, Type Type)[] declared)
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            var declarations = string.Concat(declared.Select(d => $"<section name=\"{d.Name}\" type=\"{d.Type.FullName}, {d.Type.Assembly.GetName().Name}\"/>"));
            File.WriteAllText(file, $"<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections>{declarations}</configSections>{sections}</configuration>");
            return file;
        }

        [Fact]
        public void SectionsOpenAndCreateThroughTheConfigurationManager()
        {
            var file = WriteConfig("<brarebex.evdador.configuration.dns><servers primaryServer=\"192.0.2.53\"/><dnssec isIssueDismissed=\"true\"/></brarebex.evdador.configuration.dns>"
                                   + "<brarebex.evdador.diagnostics debugLogType=\"File\" maxDebugLogSize=\"2048\"><logCategories><add name=\"Smtp\" isDebugLogEnabled=\"true\"/></logCategories>"
                                   + "<healtMonitoring><cpuThresholds warningLevel=\"60\"/></healtMonitoring></brarebex.evdador.diagnostics>",
                                   ("brarebex.evdador.configuration.dns", typeof(DnsConfigurationSection)), ("brarebex.evdador.diagnostics", typeof(DiagnosticsConfigurationSection)));
            var manager = new FileConfigurationManager(file);

            var dns = DnsConfigurationSection.Open(manager);
            Assert.Equal(IPAddress.Parse("192.0.2.53"), dns.Servers.PrimaryServer);
            // No secondaryServer attribute was written, so the secondary server stays null.
            Assert.Null(dns.Servers.SecondaryServer);
            // Only isIssueDismissed is written, and IsEnabled is still expected to be true.
            Assert.True(dns.DnsSec.IsEnabled && dns.DnsSec.IsIssueDismissed);

            var diagnostics = DiagnosticsConfigurationSection.Open(manager);
            Assert.Equal(2048L, diagnostics.MaxDebugLogSize);
            Assert.Equal(("Smtp", true), diagnostics.LogCategories.Select(c => (c.Name, c.IsDebugLogEnabled)).Single());
            // Only warningLevel is written, so CriticalLevel keeps 90. The absent HDD thresholds
            // give WarningFreeSpaceMb 1000.
            Assert.Equal((60, 90), (diagnostics.HealtMonitoring.CpuThresholds.WarningLevel, diagnostics.HealtMonitoring.CpuThresholds.CriticalLevel));
            Assert.Equal(1000, diagnostics.HealtMonitoring.HddThresholds.WarningFreeSpaceMb);
            // Open returns null when the file has no update section. Create adds one that Save
            // writes out, and a fresh manager then reads the flag back.
            Assert.Null(UpdateConfigurationSection.Open(manager));

            UpdateConfigurationSection.Create(manager).Channel.IsFastChannelActive = true;
            manager.Save();
            Assert.True(UpdateConfigurationSection.Open(new FileConfigurationManager(file)).Channel.IsFastChannelActive);
            Assert.Throws<ArgumentNullException>(() => DnsConfigurationSection.Open(null));
        }

        [Fact]
        public void TypedListsReadAndSaveTheirItemTypes()
        {
            // Each child element name picks an item type. For servers these are subnet, add (a DNS
            // host) and certificate; for connections there is one name per role type.
            var file = WriteConfig("<relay><servers><subnet networkAddress=\"10.0.0.0\" subnetMaskLength=\"8\"/><add dnsName=\"mx.example.org\"/><certificate thumbprint=\"AB12\"/></servers>"
                                   + "<connections><serviceRole hostName=\"gw1.example.net\"/><webRole baseUrl=\"https://web.example.net/\"/><keyManagementRole address=\"https://km.example.net/\"/>"
                                   + "<externalProcessManager address=\"https://epm.example.net/\"/><exchangeService address=\"https://ex.example.net/\"/><recallService address=\"https://recall.example.net/\"/></connections></relay>",
                                   ("relay", typeof(RelaySection)));
            var manager = new FileConfigurationManager(file);
            var relay = manager.GetSection<RelaySection>("relay");
            var expected = new[] { ("subnet:10.0.0.0/8", typeof(CorporateMailSubnetConfigurationElement)), ("dns:mx.example.org", typeof(CorporateMailDnsHostConfigurationElement)),
                                   ("Thumbprint: AB12", typeof(CorporateMailCertificateConfigurationElement)) };
            Assert.Equal(expected, relay.Servers.Select(s => (s.Id, s.GetType())));
            var connections = new[] { typeof(ServiceRoleConnectionConfigurationElement), typeof(WebRoleConnectionConfigurationElement), typeof(KeyManagementRoleConnectionConfigurationElement),
                                      typeof(ExternalProcessManagerConnectionConfigurationElement), typeof(ExchangeServiceConnectionConfigurationElement), typeof(RecallServiceConnectionConfigurationElement) };
            Assert.Equal(connections, relay.Connections.Select(c => c.GetType()));
            Assert.Equal("RecallService:recall.example.net", relay.Connections.Last().Key);

            relay.Servers.Add(new CorporateMailDnsHostConfigurationElement("relay.example.org"));
            manager.Save();
            // On save, a DNS host read from an add element is written as dnsHost. The reloaded
            // list still has the same types in the same order, with the new host last.
            Assert.Contains("<dnsHost dnsName=\"mx.example.org\"", File.ReadAllText(file));
            var read = new FileConfigurationManager(file).GetSection<RelaySection>("relay");
            Assert.Equal(expected.Append(("dns:relay.example.org", typeof(CorporateMailDnsHostConfigurationElement))), read.Servers.Select(s => (s.Id, s.GetType())));
            Assert.Equal(connections, read.Connections.Select(c => c.GetType()));
        }

        [Fact]
        public void ServiceRoleConnectionGivesItsApiEndpointAndKey()
        {
            var file = WriteConfig("<relay><connections><serviceRole hostname=\"gw1.example.net\"/><webRole baseUrl=\"https://web.example.net/portal\"/></connections></relay>", ("relay", typeof(RelaySection)));
            var connections = new FileConfigurationManager(file).GetSection<RelaySection>("relay").Connections.Cast<IHttpConnectionConfiguration>().ToList();

            var serviceRole = (ServiceRoleConnectionConfigurationElement)connections[0];
            // The service role endpoint is built from the host name alone, with https, port 6062
            // and the path /api/gateway-role.
            Assert.Equal(new Uri("https://gw1.example.net:6062/api/gateway-role"), serviceRole.ApiEndpointBaseUrl);
            Assert.Equal("ServiceRole:gw1.example.net", serviceRole.Key);
            Assert.Equal(new Uri("https://web.example.net/portal/api"), connections[1].ApiEndpointBaseUrl);
            serviceRole.IsEphemeralConnection = true;
            // An ephemeral connection has no key.
            Assert.Null(serviceRole.Key);
        }

        [Fact]
        public void RuleFiltersMatchAddressesAndSubnets()
        {
            var file = WriteConfig("<relay><rules><add id=\"" + Guid.NewGuid() + "\" index=\"1\" name=\"r1\"><addressFilter senderType=\"External\"><addresses>"
                                   + "<add><sender match=\"*@example.com\"/><recipient type=\"Group\" match=\"staff\"/></add></addresses></addressFilter>"
                                   + "<ipFilter><addresses><add address=\"192.0.2.0\" subnetSize=\"24\"/></addresses></ipFilter></add></rules></relay>", ("relay", typeof(RelaySection)));
            var rule = new FileConfigurationManager(file).GetSection<RelaySection>("relay").Rules.Single();
            Func<int, EmailAddress, string, bool> isUserInGroup = (tenant, user, group) => group == "staff" && user.Address == "bob@local.test";
            var filter = rule.AddressFilter;

            Assert.True(filter.IsMatch(0, AddressFilterType.External, EmailAddress.Parse("a@example.com"), isUserInGroup));
            // AddressFilterType.Any still matches the External filter, and the pattern matches
            // regardless of letter case.
            Assert.True(filter.IsMatch(0, AddressFilterType.Any, EmailAddress.Parse("A@Example.com"), isUserInGroup));
            Assert.False(filter.IsMatch(0, AddressFilterType.External, EmailAddress.Parse("a@other.org"), isUserInGroup));
            // A local sender does not match a filter whose senderType is External.
            Assert.False(filter.IsMatch(0, AddressFilterType.LocalAddress, EmailAddress.Parse("a@example.com"), isUserInGroup));
            // With both sender and recipient given, the recipient must pass the group test: bob is
            // in staff and eve is not.
            Assert.True(filter.IsMatch(0, AddressFilterType.External, EmailAddress.Parse("a@example.com"), AddressFilterType.LocalAddress, EmailAddress.Parse("bob@local.test"), isUserInGroup));
            Assert.False(filter.IsMatch(0, AddressFilterType.External, EmailAddress.Parse("a@example.com"), AddressFilterType.LocalAddress, EmailAddress.Parse("eve@local.test"), isUserInGroup));

            Assert.True(rule.IPFilter.IsMatch(IPAddress.Parse("192.0.2.200")));
            Assert.False(rule.IPFilter.IsMatch(IPAddress.Parse("198.51.100.1")));
            // An IP filter with no addresses matches any address.
            Assert.True(new IPFilterConfigurationElement().IsMatch(IPAddress.Parse("198.51.100.1")));
        }

        [Fact]
        public void OldChildElementsOfFiltersAndRulesAreSkipped()
        {
            // actionForTrustedMails, actionForUntrustedMails, senderFilter and recipientFilter are
            // old child elements, two of them with a nested child. Reading must skip them and
            // still keep every entry and rule.
            var file = WriteConfig("<brarebex.evdador.contentfilter><contentFilters><set name=\"s\"><filterEntries><filter index=\"1\"><actionForTrustedMails><x/></actionForTrustedMails></filter>"
                                   + "<filter index=\"2\"><actionForUntrustedMails/></filter></filterEntries></set></contentFilters></brarebex.evdador.contentfilter>"
                                   + "<relay><rules><add id=\"" + Guid.NewGuid() + "\" index=\"1\" name=\"r1\"><senderFilter><x/></senderFilter></add><add id=\"" + Guid.NewGuid() + "\" index=\"2\" name=\"r2\"><recipientFilter/></add></rules></relay>",
                                   ("brarebex.evdador.contentfilter", typeof(ContentFilterConfigurationSection)), ("relay", typeof(RelaySection)));
            var manager = new FileConfigurationManager(file);

#pragma warning disable CS0618 // the old layout is what is read here
            var entries = ContentFilterConfigurationSection.Open(manager).ContentFilters.Cast<ContentFilterSetConfigurationElement>().Single().FilterEntries;
#pragma warning restore CS0618
            Assert.Equal(new[] { 1, 2 }, entries.Cast<ContentFilterEntryConfigurationElement>().Select(e => e.Index));
            Assert.Equal(new[] { "r1", "r2" }, manager.GetSection<RelaySection>("relay").Rules.Select(r => r.Name));
        }

        [Fact]
        public void ElementsExportAndProvidersValidateAndProtectPasswords()
        {
            var file = WriteConfig("<brarebex.evdador.contentfilter><actions><smtpContentFilterActions><smtpAction name=\"block\" actionType=\"Block\" autoApprovalThreshold=\"1.00:00:00\" sandboxMaliciousAttachmentAction=\"RemoveAttachment\"/></smtpContentFilterActions>"
                                   + "<webPortalContentFilterActions><webPortalAction name=\"portal\" actionType=\"Remove\" originalDocumentRetention=\"KeepOnMail\"/></webPortalContentFilterActions></actions></brarebex.evdador.contentfilter>"
                                   + "<brarebex.evdador.textMessaging><profiles><anySms name=\"sms\" gateway=\"2\" hostname=\"sms.example.net\" port=\"443\" clearTextPassword=\"Secr3t!\"/>"
                                   + "<tynTec name=\"broken\" hostname=\"tyn.example.net\" port=\"many\"/></profiles></brarebex.evdador.textMessaging>",
                                   ("brarebex.evdador.contentfilter", typeof(ContentFilterConfigurationSection)), ("brarebex.evdador.textMessaging", typeof(TextMessageServiceConfigurationSection)));
            var manager = new FileConfigurationManager(file);

            var actions = ContentFilterConfigurationSection.Open(manager).Actions;
            // Export returns a separate copy: renaming the copy leaves the source action named
            // "block".
            var copy = (ContentFilterActionsConfigurationElement)actions.Export();
            copy.SmtpContentFilterActions.Single().Name = "renamed";
            Assert.Equal("block", actions.SmtpContentFilterActions.Single().Name);
            // The import target is a section created in an otherwise empty config file.
            var target = ContentFilterConfigurationSection.Create(new FileConfigurationManager(WriteConfig("")));
            target.Actions.Import(copy);
            var smtp = target.Actions.SmtpContentFilterActions.Single();
            // "1.00:00:00" is TimeSpan's days.hours:minutes:seconds form, which is one day.
            Assert.Equal(("renamed", SmtpContentFilterActionType.Block, TimeSpan.FromDays(1), SandboxMaliciousAttachmentAction.RemoveAttachment),
                         (smtp.Name, smtp.ActionType, smtp.AutoApprovalThreshold, smtp.SandboxMaliciousAttachmentAction));
            Assert.Equal(DocumentRetentionType.KeepOnMail, target.Actions.WebPortalContentFilterActions.Single().OriginalDocumentRetention);

            var providers = TextMessageServiceConfigurationSection.Open(manager).Providers;
            var broken = providers.Single(p => p.Name == "broken");
            // The port "many" does not stop the section from opening; it fails only when Validate
            // is called.
            Assert.Throws<ConfigurationErrorsException>(() => broken.Validate());
            var sms = (HttpTextMessageProviderConfigurationElement)providers.Single(p => p.Name == "sms");
            sms.Validate();
            // The clearTextPassword attribute is read as the Password.
            Assert.Equal("Secr3t!", sms.Password);
            sms.Sender = "Gateway";
            manager.Save();
            var text = File.ReadAllText(file);
            // After Save, the password sits in a password attribute without the clear text, and
            // clearTextPassword is gone. Reading the file again recovers both the password and the
            // new sender.
            Assert.Matches("<anySms [^>]*password=\"[^\"]+\"", text);
            Assert.DoesNotContain("Secr3t!", text);
            Assert.DoesNotContain("clearTextPassword", text);
            var read = (HttpTextMessageProviderConfigurationElement)TextMessageServiceConfigurationSection.Open(new FileConfigurationManager(file)).Providers.First();
            Assert.Equal(("Secr3t!", "Gateway"), (read.Password, read.Sender));
        }
    }

    /// <summary>
    /// Test-only section that holds the three relay collections under the element names servers,
    /// connections and rules, so WriteConfig can declare them as one section named relay.
    /// </summary>
    public sealed class RelaySection : ConfigurationSection
    {
        [ConfigurationProperty("servers")]
        public AllowedRelayServerConfigurationElementCollection Servers => (AllowedRelayServerConfigurationElementCollection)this["servers"];

        [ConfigurationProperty("connections")]
        public RoleConnectionElementCollection Connections => (RoleConnectionElementCollection)this["connections"];

        [ConfigurationProperty("rules")]
        public RuleElementCollection Rules => (RuleElementCollection)this["rules"];
    }
}
