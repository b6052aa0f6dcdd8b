/*
 * A connection entry for a key management role, identified by a URI address whose host forms the
 * collection key.
 */
using System;
using System.ComponentModel;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class KeyManagementRoleConnectionConfigurationElement : RoleConnectionConfigurationElement
    {
        internal const string ElementName = "keyManagementRole";

        public override string ConfigurationElementName => ElementName;

        [ConfigurationProperty("address")]
        [TypeConverter(typeof(UriTypeConverter))]
        public Uri Address
        {
            get { return (Uri) this["address"]; }
            set { this["address"] = value; }
        }

        /// <summary>
        /// Only the host is used, so addresses that differ only in scheme, port or path share one
        /// key. Address must be set before Key is read.
        /// </summary>
        public override string Key => $"KeyManagementRole:{Address.Host}";
    }
}
