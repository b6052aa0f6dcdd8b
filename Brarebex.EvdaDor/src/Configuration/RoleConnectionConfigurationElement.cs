/*
 * The base for role connection entries. Each subclass supplies Key, which the collection uses to
 * tell entries apart. This class holds the expected server certificate thumbprint and a name.
 */
using System.Configuration;

using Brarebex.Configuration;
namespace Brarebex.EvdaDor.Configuration
{
    public abstract class RoleConnectionConfigurationElement : SerializableConfigurationElement
    {
        public abstract string Key { get; }

        [ConfigurationProperty("expectedServerCertificateThumbprint")]
        public string ExpectedServerCertificateThumbprint
        {
            get { return (string) this["expectedServerCertificateThumbprint"]; }
            set { this["expectedServerCertificateThumbprint"] = value; }
        }

        [ConfigurationProperty("name")]
        public string Name
        {
            get { return (string) this["name"]; }
            set { this["name"] = value; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // batchSize is consumed and ignored, so files that contain it still load.
            if (name == "batchSize")
            {
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
