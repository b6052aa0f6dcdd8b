/*
 * Holds settings for a heimdall process: a timeout, a salt, and two flags enabling attachment and
 * URL processing, each true by default.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Configuration
{
    public class HeimdallConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Maximum duration of a heimdall process
        /// </summary>
        [ConfigurationProperty("serviceTimeout", IsRequired = false, DefaultValue = "00:00:15")]
        public TimeSpan ServiceTimeout
        {
            // The string default "00:00:15" is converted to a TimeSpan of 15 seconds, so this cast
            // also succeeds when the attribute is absent.
            get => (TimeSpan)this["serviceTimeout"];
            set => this["serviceTimeout"] = value;
        }

        [ConfigurationProperty("salt", IsRequired = false)]
        [TypeConverter(typeof(Base64TypeConverter))]
        public byte[] Salt
        {
            // The attribute text is turned into bytes by Base64TypeConverter. There is no default,
            // so an absent attribute reads as null.
            get => (byte[])this["salt"];
            set => this["salt"] = value;
        }

        [ConfigurationProperty("processAttachments", DefaultValue = true, IsRequired = false)]
        public bool ProcessAttachments
        {
            get => (bool)this["processAttachments"];
            set => this["processAttachments"] = value;
        }

        [ConfigurationProperty("processUrls", DefaultValue = true, IsRequired = false)]
        public bool ProcessUrls
        {
            get => (bool)this["processUrls"];
            set => this["processUrls"] = value;
        }
    }
}
