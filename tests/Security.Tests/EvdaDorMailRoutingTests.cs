/*
 * Tests mail-routing configuration. It covers the argument rules of address-rewriting entries and
 * connector collections whose XML element names select the element type, loaded from and saved to
 * a temporary .config file. It also covers corporate domain restrictions read from current and
 * older JSON, and change notification when the SMTP dispatcher is switched. RoutingSection at the
 * end maps the three routing child collections, so the connector test can open its hand-written
 * file through FileConfigurationManager. Warning CS0618 is suppressed, so calls to members marked
 * obsolete compile without warnings.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using Brarebex.EvdaDor.MailRouting;
using Brarebex.Net;
using Newtonsoft.Json;
using Security.Tests.Helpers;
using Xunit;

#pragma warning disable CS0618

namespace Security.Tests
{
    public class EvdaDorMailRoutingTests
    {
        /// <summary>
        /// Shared internal and external addresses used by every rewriting-entry case; both are
        /// parsed once per class.
        /// </summary>
        private static readonly EmailAddress Internal = EmailAddress.Parse("alice@corp.example"), External = EmailAddress.Parse("a.smith@example.com");

        [Fact]
        public void AddressRewritingEntriesCheckTheirCombinations()
        {
            // A custom restriction of "*" is expected to collapse to Any with no custom text, and
            // the inbound behaviour defaults to rewriting to the internal address.
            var any = new AddressRewritingEntry(Internal, External, RecipientRestrictionType.Custom, "*");
            Assert.Equal((RecipientRestrictionType.Any, null, InboundMailRewritingBehavior.RewriteToInternalAddress), (any.RecipientRestrictionType, any.CustomRecipientRestriction, any.InboundMailRewritingBehavior));
            var alternative = EmailAddress.Parse("team@corp.example");
            var custom = new AddressRewritingEntry(Internal, External, RecipientRestrictionType.Custom, "partner.example", inboundMailRewritingBehavior: InboundMailRewritingBehavior.RewriteToAlternativeInternalAddress, alternativeInternalAddress: alternative);
            Assert.Equal(("partner.example", alternative), (custom.CustomRecipientRestriction, custom.AlternativeInternalAddress));
            // A De-Mail restriction discards whatever custom text is passed.
            Assert.Null(new AddressRewritingEntry(Internal, External, RecipientRestrictionType.DeMail, "ignored").CustomRecipientRestriction);

            // Each constructor call below breaks one rule and must throw. The cases are De-Mail
            // with DoNothing, the alternative behaviour without an alternative address, an
            // alternative address without that behaviour, an Undefined restriction, and a custom
            // restriction of only whitespace.
            Assert.Throws<ArgumentException>(() => new AddressRewritingEntry(Internal, External, RecipientRestrictionType.DeMail, inboundMailRewritingBehavior: InboundMailRewritingBehavior.DoNothing));
            Assert.Throws<ArgumentException>(() => new AddressRewritingEntry(Internal, External, RecipientRestrictionType.Any, inboundMailRewritingBehavior: InboundMailRewritingBehavior.RewriteToAlternativeInternalAddress));
            Assert.Throws<ArgumentException>(() => new AddressRewritingEntry(Internal, External, RecipientRestrictionType.Any, alternativeInternalAddress: alternative));
            Assert.Throws<ArgumentException>(() => new AddressRewritingEntry(Internal, External, RecipientRestrictionType.Undefined));
            Assert.Throws<ArgumentException>(() => new AddressRewritingEntry(Internal, External, RecipientRestrictionType.Custom, " "));
        }

        [Fact]
        public void ConnectorListsLoadAndSaveWithTheirTypes()
        {
            // A unique temporary file name keeps parallel runs from reading each other's
            // configuration.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(file, $"<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><configSections><section name=\"routing\" type=\"{typeof(RoutingSection).AssemblyQualifiedName}\"/></configSections>"
                                    + "<routing><receiveConnectors><smtpReceiveConnector address=\"0.0.0.0\" port=\"25\"/><pop3ReceiveConnector hostName=\"pop.example.com\"/>"
                                    + "<mentanaClaimsoftDeMailReceiveConnector/><as2ReceiveConnector name=\"AS2 in\"/><telekomDeMailReceiveConnector providerName=\"Telekom\"/></receiveConnectors>"
                                    + "<sendConnectors><connector name=\"Out\"><namespaces><add domainPattern=\"*.example.com\"/></namespaces></connector><doiConnector userName=\"doi\"/><mentanaClaimsoftDeMailSendConnector name=\"MC\"/>"
                                    + "<office365Inbound cost=\"5\"/><epostConnector/><as2SendConnector name=\"AS2 out\"/><telekomDeMailSendConnector providerName=\"Telekom\"/><epostConnector><x/></epostConnector></sendConnectors>"
                                    + "<routingOptions><subnet id=\"6f2d3c1a-0000-4000-8000-000000000001\" address=\"10.0.0.0\" subnetSize=\"8\" sourceIPAddress=\"192.0.2.10\"/></routingOptions></routing></configuration>");
            var manager = new FileConfigurationManager(file);
            var routing = manager.GetSection<RoutingSection>("routing");

            var receive = new[] { typeof(SmtpReceiveConnectorConfigurationElement), typeof(Pop3ReceiveConnectorConfigurationElement), typeof(MentanaClaimsoftDeMailReceiveConnectorConfigurationElement),
                                  typeof(As2ReceiveConnectorConfigurationElement), typeof(TelekomDeMailReceiveConnectorConfigurationElement) };
            var send = new[] { typeof(StandardSmtpSendConnectorConfigurationElement), typeof(DoiSendConnectorConfigurationElement), typeof(MentanaClaimsoftDeMailSendConnectorConfigurationElement),
                               typeof(Office365InboundSendConnectorConfigurationElement), typeof(AS2SendConnectorConfigurationElement), typeof(TelekomDeMailSendConnectorConfigurationElement) };
            // Five receive elements load as five typed entries in file order.
            Assert.Equal(receive, routing.ReceiveConnectors.Select(c => c.GetType()));
            // The six expected send types leave out both epostConnector elements, so the
            // collection is expected to skip them when loading.
            Assert.Equal(send, routing.SendConnectors.Select(c => c.GetType()));
            var smtp = (SmtpReceiveConnectorConfigurationElement)routing.ReceiveConnectors.First();
            // No name was given, so Name is a default built from the wildcard address. Key joins a
            // type prefix, that name and address:port. Tarpitting defaults to Medium.
            Assert.Equal(("SMTP on all addresses", "Smtp SMTP on all addresses 0.0.0.0:25", TarpittingLevel.Medium), (smtp.Name, smtp.Key, smtp.Tarpitting));
            // An unnamed Telekom receive connector is expected to default to "Telekom De-Mail".
            Assert.Equal("Telekom De-Mail", routing.ReceiveConnectors.Last().Name);
            var standard = (StandardSmtpSendConnectorConfigurationElement)routing.SendConnectors.First();
            // The pattern *.example.com covers mail.example.com but not a different registrable
            // domain such as example.org.
            Assert.True(standard.Namespaces.Single().MatchesDestinationDomain("mail.example.com"));
            Assert.False(standard.Namespaces.Single().MatchesDestinationDomain("example.org"));
            Assert.Equal(IPAddress.Parse("192.0.2.10"), routing.RoutingOptions.GetLocalAddressForRemoteAddress(IPAddress.Parse("10.1.2.3")));
            // An address in no configured subnet falls back to IPAddress.Any.
            Assert.Equal(IPAddress.Any, routing.RoutingOptions.GetLocalAddressForRemoteAddress(IPAddress.Parse("198.51.100.1")));

            // The connector is added through the loaded section and saved by the same manager, so
            // Save writes the changed collection.
            routing.ReceiveConnectors.Add(new TelekomDeMailReceiveConnectorConfigurationElement { Name = "Telekom 2", ProviderName = "Telekom" });
            manager.Save();
            // A fresh manager rereads the file, so the checks below see only what was persisted.
            var read = new FileConfigurationManager(file).GetSection<RoutingSection>("routing");
            Assert.Equal(receive.Append(typeof(TelekomDeMailReceiveConnectorConfigurationElement)), read.ReceiveConnectors.Select(c => c.GetType()));
            // The send list still has its six types after saving.
            Assert.Equal(send, read.SendConnectors.Select(c => c.GetType()));
            // Provider-specific attributes survive the save, shown by the last send connector's
            // ProviderName.
            Assert.Equal("Telekom", ((TelekomDeMailSendConnectorConfigurationElement)read.SendConnectors.Last()).ProviderName);
        }

        [Fact]
        public void DomainRestrictionsReadTheirStoredModeAndTheOldFlag()
        {
            var stored = new CorporateMailServerDomainRestrictions(CorporateMailServerDomainRestrictionMode.SpecificCorporateDomains, new[] { "corp.example" });
            // Mode and domain list survive a JSON round trip.
            var read = JsonConvert.DeserializeObject<CorporateMailServerDomainRestrictions>(JsonConvert.SerializeObject(stored));
            Assert.Equal((CorporateMailServerDomainRestrictionMode.SpecificCorporateDomains, "corp.example"), (read.Mode, read.Domains.Single()));
            // The older isRestricted flag wins over a stored mode: false yields None even though
            // mode is 1.
            Assert.Equal(CorporateMailServerDomainRestrictionMode.None, JsonConvert.DeserializeObject<CorporateMailServerDomainRestrictions>("{\"isRestricted\":false,\"mode\":1}").Mode);
            // With only isRestricted true and no mode, the mode is expected to become
            // SpecificCorporateDomains.
            Assert.Equal(CorporateMailServerDomainRestrictionMode.SpecificCorporateDomains, JsonConvert.DeserializeObject<CorporateMailServerDomainRestrictions>("{\"isRestricted\":true}").Mode);
        }

        [Fact]
        public void SwitchingTheDispatcherRaisesOneChange()
        {
            var selection = new SmtpDispatcherSelectionConfigurationElement();
            var changes = 0;
            // The handler counts notifications, so the asserts can tell a real switch from a
            // repeated assignment.
            selection.DispatcherConfigurationChanged += (s, e) => changes++;
            var smarthost = new SmarthostDispatcherConfigurationElement { Host = "relay.example.com", Port = 25 };

            selection.Configuration = smarthost;
            // Assigning the same instance again must not raise the event, so the count stays at 1.
            selection.Configuration = smarthost;
            Assert.Equal(1, changes);
            Assert.Same(smarthost, selection.Configuration);
            selection.Configuration = new QueuedSmtpDispatcherConfigurationElement();
            // A different element raises a second change, and the selection enumerates exactly one
            // element, the current configuration.
            Assert.Equal((2, typeof(QueuedSmtpDispatcherConfigurationElement)), (changes, selection.Single().GetType()));

            // The collection initializer calls Add, and RoutingMethod is derived from the
            // smarthost element it holds.
            var dispatchers = new DispatcherConfigurationElementCollection { smarthost };
            Assert.Equal(RoutingMethod.Smarthost, dispatchers.RoutingMethod);
            // Once a smarthost dispatcher is present, adding a DNS dispatcher throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => dispatchers.Add(new DnsSmtpDispatcherConfigurationElement()));
        }
    }

    /// <summary>
    /// Minimal section that exposes the routing collections under the element names used in the
    /// test file; each property reads the base indexer and casts to the typed collection.
    /// </summary>
    public sealed class RoutingSection : ConfigurationSection
    {
        [ConfigurationProperty("receiveConnectors")]
        public ReceiveConnectorConfigurationElementCollection ReceiveConnectors => (ReceiveConnectorConfigurationElementCollection)this["receiveConnectors"];

        [ConfigurationProperty("sendConnectors")]
        public SendConnectorConfigurationElementCollection SendConnectors => (SendConnectorConfigurationElementCollection)this["sendConnectors"];

        [ConfigurationProperty("routingOptions")]
        public RoutingOptionConfigurationElementCollection RoutingOptions => (RoutingOptionConfigurationElementCollection)this["routingOptions"];
    }
}
