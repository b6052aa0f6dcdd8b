using System;
using System.Configuration;

namespace Brarebex.Configuration
{
    /// <summary>
    /// The administrative addresses of one domain, keyed by the domain name.
    /// </summary>
    [Obsolete("Obsoleted in 14.0", true)]
    public sealed class DomainAdministrativeAddressConfigurationElement : AdministrativeAddressConfigurationElement
    {
        [ConfigurationProperty("name", IsKey = true, IsRequired = true)]
        public String Name
        {
            get { return (String)this["name"]; }
            set { this["name"] = value; }
        }
    }
}
