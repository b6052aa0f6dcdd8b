using System;
using System.ComponentModel;
using System.Configuration;
using Brarebex.Configuration;
using Brarebex.Configuration.Serialization;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Telekom De-Mail provider profile configuration.
    /// </summary>
    public class IntranetRoleTelekomDeMailProviderConfigurationElement : TelekomDeMailProviderConfigurationElement
    {
        /// <summary>
        /// Configured provider profile associated with an external gateway role.
        /// </summary>
        [ConfigurationProperty("associatedGatewayRole")]
        public string AssociatedGatewayRole
        {
            // The string is compared against gateway role names elsewhere, so it has to match an
            // existing role name exactly.
            get { return (string)base["associatedGatewayRole"]; }
            set { base["associatedGatewayRole"] = value; }
        }

        /// <summary>
        /// Cached encoded certificate used for result caching in case of no internet connection.
        /// </summary>
        [ConfigurationProperty("cachedCertificate")]
        [TypeConverter(typeof(Base64TypeConverter))]
        public byte[] CachedCertificate
        {
            // The certificate bytes are stored as Base64 text, and null means no cached copy
            // exists yet.
            get { return (byte[])base["cachedCertificate"]; }
            set { base["cachedCertificate"] = value; }
        }

        /// <summary>
        /// Domains associated with the provider profile.
        /// </summary>
        [ConfigurationProperty("domains")]
        public TelekomAssociatedDomainConfigurationElementCollection Domains
        {
            // The collection has no setter; domains are added to or removed from the instance the
            // configuration system creates.
            get { return (TelekomAssociatedDomainConfigurationElementCollection)base["domains"]; }
        }
    }

    /// <summary>
    /// Configuration element for <see cref="IntranetRoleTelekomDeMailProviderConfigurationElement"/>.
    /// </summary>
    [ConfigurationCollectionAttribute(typeof(IntranetRoleTelekomDeMailProviderConfigurationElement), AddItemName = "profile")]
    public class IntranetRoleTelekomDeMailProviderConfigurationElementCollection : ConfigurationElementCollection<IntranetRoleTelekomDeMailProviderConfigurationElement, string>
    {
        /// <inheritdoc />
        protected override object GetElementKey(IntranetRoleTelekomDeMailProviderConfigurationElement element)
        {
            // Keys come from the profile name, so two profiles with the same name collide within
            // one collection.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Name;
        }
    }

    /// <summary>
    /// Configuration element for <see cref="TelekomAssociatedDomainConfigurationElement"/>.
    /// </summary>
    public class TelekomAssociatedDomainConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Name of the configuration element. (name of the associated domain)
        /// </summary>
        [ConfigurationProperty("name")]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }
    }

    /// <summary>
    /// Collection for configured additional domains.
    /// </summary>
    [ConfigurationCollection(typeof(TelekomAssociatedDomainConfigurationElementCollection), AddItemName = "domain")]
    public class TelekomAssociatedDomainConfigurationElementCollection : ConfigurationElementCollection<TelekomAssociatedDomainConfigurationElement, string>
    {
        /// <inheritdoc />
        protected override object GetElementKey(TelekomAssociatedDomainConfigurationElement element)
        {
            // Each domain is keyed by its name, so a domain listed twice collides on the same key.
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            return element.Name;
        }
    }
}
