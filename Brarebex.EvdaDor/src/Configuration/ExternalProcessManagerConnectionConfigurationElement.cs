/*
 * Role connection to an external process manager, written under the element name
 * "externalProcessManager", with its address converted to a Uri by UriTypeConverter.
 */
using System;
using System.ComponentModel;
using System.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class ExternalProcessManagerConnectionConfigurationElement : RoleConnectionConfigurationElement
    {
        internal const string ElementName = "externalProcessManager";

        public override string ConfigurationElementName => ElementName;

        [ConfigurationProperty("address")]
        [TypeConverter(typeof(UriTypeConverter))]
        public Uri Address
        {
            get => ((Uri)this["address"]);
            set => this["address"] = value;
        }

        /// <summary>
        /// Key uses only the host, so addresses differing only in port or path share one key. An
        /// unset Address throws when Host is read.
        /// </summary>
        public override string Key => "ExternalProcessManager:" + Address.Host;
    }
}
