using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;

using Brarebex.Configuration;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Konfigurationselement für einen Receive Connector für De-Mail
    /// </summary>
    [Serializable]
    public sealed class MentanaClaimsoftDeMailReceiveConnectorConfigurationElement : PullReceiveConnectorConfigurationElement, IDeMailConnector
    {
        /// <summary>
        /// Der Name des Elements in der Konfigurationsdatei
        /// </summary>
        public const string ElementName = "mentanaClaimsoftDeMailReceiveConnector";

        /// <summary>
        /// Ordnet eingehenden Adressen die möglichen E-Mail-Empfänger für diese Quelladresse zu
        /// </summary>
        [ConfigurationProperty("fallbackAddressMapping")]
        public FallbackAddressToMailboxMappingConfigurationElementCollection FallbackAddressMapping
        {
            // Read-only: the collection is created by the configuration system and filled in
            // place.
            get => (FallbackAddressToMailboxMappingConfigurationElementCollection)this["fallbackAddressMapping"];
        }

        /// <summary>
        /// Der Name des Elements in der Konfigurationsdatei
        /// </summary>
        public override string ConfigurationElementName
        {
            get { return ElementName; }
        }

        /// <summary>
        /// A fixed key, so a receive collection can hold only one such connector.
        /// </summary>
        public override string Key => ElementName;

        /// <summary>
        /// Used as Name when the loaded name is empty.
        /// </summary>
        protected override string DefaultName => "Mentana Claimsoft De-Mail";

        /// <summary>
        /// Every MailboxName must parse as an e-mail address. Duplicate domains are removed, so
        /// mailboxes a@x and b@x yield the single domain x.
        /// </summary>
        public IEnumerable<string> UsedDeMailDomains => FallbackAddressMapping.Select(e => EmailAddress.Parse(e.MailboxName).Domain).Distinct();
    }
}
