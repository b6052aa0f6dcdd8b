/*
 * Abstract base for text-message providers reached over HTTP. It stores host, port, a relative
 * path template, credentials, encryption mode and a default country code as attributes. Password
 * passes through DpapiProtectedStringConverter when read from or written to configuration. A
 * clearTextPassword attribute is copied into Password by the deserialization hook. Initialize runs
 * the post-deserialization step on demand, so it also applies to an instance whose properties were
 * set in code.
 */
using System.ComponentModel;
using System.Configuration;
using Brarebex.Configuration;
using Brarebex.EvdaDor.TextMessaging;

namespace Brarebex.EvdaDor.Configuration
{
    public abstract class HttpTextMessageProviderConfigurationElement : TextMessageProviderConfigurationElement
    {
        [ConfigurationProperty("relativePathTemplate")]
        public string RelativePathTemplate
        {
            get { return (string)this["relativePathTemplate"]; }
            set { this["relativePathTemplate"] = value; }
        }

        [ConfigurationProperty("username", DefaultValue = "", IsRequired = false)]
        public string Username
        {
            get { return (string)this["username"]; }
            set { this["username"] = value; }
        }

        /// <summary>
        /// Hostname and port are required, so loading fails with a configuration error when either
        /// attribute is missing.
        /// </summary>
        [ConfigurationProperty("hostname", IsRequired = true)]
        public string Hostname
        {
            get { return (string)this["hostname"]; }
            set { this["hostname"] = value; }
        }

        [ConfigurationProperty("port", IsRequired = true)]
        public int Port
        {
            get { return (int)this["port"]; }
            set { this["port"] = value; }
        }

        [ConfigurationProperty("protocolEncryption", DefaultValue = ProtocolEncryption.TransportLayerSecurity)]
        public ProtocolEncryption ProtocolEncryption
        {
            get { return (ProtocolEncryption)this["protocolEncryption"]; }
            set { this["protocolEncryption"] = value; }
        }

        [ConfigurationProperty("password")]
        [TypeConverter(typeof(DpapiProtectedStringConverter))]
        public string Password
        {
            get { return (string)this["password"]; }
            set { this["password"] = value; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // The value goes through the Password setter, so it lands in the same property as a
            // value read from the "password" attribute.
            if (name == "clearTextPassword")
            {
                Password = value;
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        [ConfigurationProperty("defaultCountryCode", DefaultValue = "0049")]
        public string DefaultCountryCode
        {
            get { return (string)this["defaultCountryCode"]; }
            set { this["defaultCountryCode"] = value; }
        }

        public void Initialize()
        {
            // PostDeserialize is the hook the configuration system runs after loading; calling
            // this repeats whatever the overrides in the class chain do there.
            PostDeserialize();
        }
    }
}
