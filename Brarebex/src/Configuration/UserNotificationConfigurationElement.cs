using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace Brarebex.Configuration
{
    /// <summary>
    /// A configuration element containing information about a user notification.
    /// </summary>
	public class UserNotificationConfigurationElement : ExportableConfigurationElement
    {
        /// <summary>
        /// Gets the notification Id.
        /// </summary>
        [ConfigurationProperty("id")]
        public String Id
        {
            // The cast assumes the stored value is a string; an unset id comes back as the
            // property default.
            get { return (String)base["id"]; }
            set { base["id"] = value; }
        }

        /// <summary>
        /// Gets a value indicating if the notification is enabled.
        /// </summary>
        [ConfigurationProperty("isEnabled")]
        public Boolean IsEnabled
        { 
            // The direct cast to Boolean relies on the configuration system supplying a default
            // for an unset attribute.
            get { return (Boolean)base["isEnabled"]; }
            set { base["isEnabled"] = value; }
        }
    }

}
