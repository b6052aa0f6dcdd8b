/*
 * One associated domain, identified by its required Name key. It carries the
 * MaySetConfirmationOfRetrieve flag, which defaults to false when the attribute is absent.
 */
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class MentanaClaimsoftAssociatedDomainConfigurationElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get => (string) this["name"];
            set => this["name"] = value;
        }

        [ConfigurationProperty("maySetConfirmationOfRetrieve", DefaultValue = false)]
        public bool MaySetConfirmationOfRetrieve
        {
            get => (bool) this["maySetConfirmationOfRetrieve"];
            set => this["maySetConfirmationOfRetrieve"] = value;
        }
    }
}
