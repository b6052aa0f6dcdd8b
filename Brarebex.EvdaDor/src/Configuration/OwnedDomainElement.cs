/*
 * Describes an obsolete owned domain by name, with nested DKIM settings and an optional tenant.
 * The constructor requires a name. It passes any given DKIM settings to Import on the element's
 * own dkim child.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    [Obsolete("Obsoleted in 14.0")]
    public class OwnedDomainElement : ExportableConfigurationElement
    {
        public OwnedDomainElement()
        {
        }

        public OwnedDomainElement(string name, DkimConfigurationElement dkimSettings = null, string tenant = null)
        {
            // An empty name is rejected as well, with ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            Name = name;
            // Without settings, the nested dkim element keeps its defaults.
            if (dkimSettings != null)
            {
                Dkim.Import(dkimSettings);
            }
            Tenant = tenant;
        }

        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string) this["name"]; }
            private set { this["name"] = value; }
        }

        [ConfigurationProperty("dkim")]
        public DkimConfigurationElement Dkim => (DkimConfigurationElement) this["dkim"];

        [ConfigurationProperty("tenant")]
        public string Tenant
        {
            get { return (string) this["tenant"]; }
            set { this["tenant"] = value; }
        }
    }
}
