/*
 * One registered mailbox, keyed by its required name. It holds two domain collections of the same
 * type, stored under separate element names, domains and associatedDomains. This element keeps the
 * two apart and does not merge them.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class MentanaClaimsoftMailboxConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get => (string) this["name"];
            set => this["name"] = value;
        }
        [ConfigurationProperty("domains")]
        public MentanaClaimsoftAssociatedDomainConfigurationElementCollection Domains
        {
            get => (MentanaClaimsoftAssociatedDomainConfigurationElementCollection) this["domains"];
            set => this["domains"] = value;
        }

        [ConfigurationProperty("associatedDomains")]
        public MentanaClaimsoftAssociatedDomainConfigurationElementCollection AssociatedDomains
        {
            get => (MentanaClaimsoftAssociatedDomainConfigurationElementCollection) this["associatedDomains"];
            set => this["associatedDomains"] = value;
        }
    }
}
