using System;
using System.Configuration;

namespace Brarebex.Configuration
{
    /// <summary>
    /// A configuration element holding one string, the item of a <see cref="StringElementCollection"/>.
    /// </summary>
    public sealed class StringConfigurationElement : ExportableConfigurationElement
    {
        [ConfigurationProperty("value", IsKey = true, IsRequired = true)]
        public String Value
        {
            get { return (String)this["value"]; }
            set { this["value"] = value; }
        }
    }
}
