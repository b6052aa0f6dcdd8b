using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Configuration;
using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Configuration element for <see cref="TelekomDeMailProviderConfigurationElement"/>
    /// </summary>
    [ConfigurationCollection(typeof(TelekomDeMailProviderConfigurationElement), AddItemName = "provider")]
    public class TelekomDeMailProviderConfigurationElementCollection : ConfigurationElementCollection<TelekomDeMailProviderConfigurationElement, string>
    {
        /// <inheritdoc />
        protected override object GetElementKey(TelekomDeMailProviderConfigurationElement element)
        {
            // The name is the key, which keeps provider names unique within the section.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Name;
        }
    }

    /// <summary>
    /// Telekom De-Mail provider configuration element.
    /// </summary>
    public class TelekomDeMailProviderConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Name of the profile in the ui, must be a unique name
        /// </summary>
        [ConfigurationProperty("name", IsKey = true)]
        public string Name
        {
            // The name is marked as the key, so renaming a provider changes its identity in the
            // collection.
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        /// <summary>
        /// Can be used to toggle between Telekom De-Mail's production or test endpoint.
        /// </summary>
        [ConfigurationProperty("targetSystem")]
        public TelekomDeMailTarget TargetSystem
        {
            get { return (TelekomDeMailTarget)this["targetSystem"]; }
            set { this["targetSystem"] = value; }
        }

        /// <summary>
        /// Thumbprint identifying the client certificate used for authentication in Telekom De-Mail's webservices.
        /// </summary>
        [ConfigurationProperty("certificateThumbprint")]
        public string CertificateThumbprint
        {
            get { return (string)base["certificateThumbprint"]; }
            set { base["certificateThumbprint"] = value; }
        }

        /// <summary>
        /// If the certificate requires a pin to access the private key, this stores the encrypted pin.
        /// </summary>
        [ConfigurationProperty("certificatePin")]
        [TypeConverter(typeof(DpapiProtectedStringConverter))]
        public string CertificatePin
        {
            // The pin is stored encrypted by the DPAPI converter, and the getter returns the
            // decrypted text.
            get { return (string)base["certificatePin"]; }
            set { base["certificatePin"] = value; }
        }

        /// <inheritdoc cref="ExportableConfigurationElement.OnDeserializeUnrecognizedAttribute" />
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // A plain-text "clearTextPin" attribute is accepted on load and passed through the
            // encrypted pin property, so the next save writes it in encrypted form.
            if (name == "clearTextPin")
            {
                CertificatePin = value;
                return true;
            }

            // Every other unknown attribute is left to the base class to accept or reject.
            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }
    }
}
