/*
 * Stores DKIM settings: an enable flag, a name and a domain, each optional. The deserialization
 * hook discards an rsaPrivateKey attribute and maps a selector attribute onto Name.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public sealed class DkimConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("isEnabled", IsRequired = false)]
        public bool IsEnabled
        {
            get { return (bool)this["isEnabled"]; }
            set { this["isEnabled"] = value; }
        }

        [ConfigurationProperty("name", IsRequired = false)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("domain", IsRequired = false)]
        public string Domain
        {
            get { return (string)this["domain"]; }
            set { this["domain"] = value; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Matched in exact case; returning true discards the value without storing it anywhere
            // on this element.
            if (name == "rsaPrivateKey")
            {
                return true;
            }

            // A selector attribute is stored as Name, so configuration using either attribute
            // fills the same property.
            if (name == "selector")
            {
                Name = value;
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
