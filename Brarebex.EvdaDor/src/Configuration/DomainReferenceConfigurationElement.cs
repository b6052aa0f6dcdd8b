/*
 * Names one domain; Name is the key attribute, so collections of these elements identify each
 * entry by it.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class DomainReferenceConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }
    }
}
