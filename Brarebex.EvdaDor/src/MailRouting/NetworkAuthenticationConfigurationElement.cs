/*
 * Authentication settings for a connection: a username, a password stored under the
 * encryptedPassword attribute and converted through DpapiProtectedStringConverter, and an
 * isEnabled switch that defaults to false. Older files with a plain password attribute still load,
 * because the unrecognized-attribute hook moves that value into Password.
 */
using System.ComponentModel;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    public class NetworkAuthenticationConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Der Benutzername für die Authentifizierung.
        /// </summary>
        [ConfigurationProperty("username", IsRequired = false)]
        public string Username
        {
            get { return (string)this["username"]; }
            set { this["username"] = value; }
        }

        /// <summary>
        /// Das Passwort für die Authentifizierung.
        /// </summary>
        [ConfigurationProperty("encryptedPassword", IsRequired = false)]
        [TypeConverter(typeof(DpapiProtectedStringConverter))]
        public string Password
        {
            get { return (string)this["encryptedPassword"]; }
            set { this["encryptedPassword"] = value; }
        }

        /// <summary>
        /// Werden Authentifizierungsinformationen an dieser Stelle verwendet?
        /// </summary>
        [ConfigurationProperty("isEnabled", IsRequired = false, DefaultValue = false)]
        public bool IsEnabled
        {
            get { return (bool)this["isEnabled"]; }
            set { this["isEnabled"] = value; }
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Returning true marks the old attribute as handled; any other unknown name goes to
            // the base, which rejects it during loading. The value assigned here is held under
            // encryptedPassword from then on.
            if (name == "password")
            {
                // Update old Password to encryptedPassword
                this.Password = value;
                return true;
            }

            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
