/*
 * Combines a nested service endpoint, the collection of registered mailboxes and a
 * HasBeenReplicated flag. The endpoint and the mailbox collection are read-only properties.
 * Changes therefore go through their own members rather than by replacing them.
 */
using System.Configuration;

using Brarebex.Configuration;
using Brarebex.EvdaDor.MailRouting;

namespace Brarebex.EvdaDor.Configuration
{
    public class MentanaClaimsoftConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("serviceEndpoint")]
        public MentanaClaimsoftServiceServiceEndpointConfigurationElement ServiceEndpoint => (MentanaClaimsoftServiceServiceEndpointConfigurationElement) this["serviceEndpoint"];

        [ConfigurationProperty("registeredMailboxes")]
        public MentanaClaimsoftMailboxConfigurationElementCollection RegisteredMailboxes => (MentanaClaimsoftMailboxConfigurationElementCollection) this["registeredMailboxes"];

        [ConfigurationProperty("hasBeenReplicated")]
        public bool HasBeenReplicated
        {
            get => (bool) this["hasBeenReplicated"];
            set => this["hasBeenReplicated"] = value;
        }
    }
}
