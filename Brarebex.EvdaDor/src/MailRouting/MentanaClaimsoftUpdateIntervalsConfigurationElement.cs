using System;
using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Timing settings for the service updates.
    /// </summary>
    public sealed class MentanaClaimsoftUpdateIntervalsConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Gibt das Intervall für das Update von Metadaten des
        /// M-C-Serviceproviders an.
        /// </summary>
        [ConfigurationProperty("serviceMetaDataUpateInterval", DefaultValue = "06:00:00")]
        public TimeSpan ServiceMetaDataUpateInterval
        {
            // Defaults to six hours.
            get { return (TimeSpan)this["serviceMetaDataUpateInterval"]; }
            set { this["serviceMetaDataUpateInterval"] = value; }
        }

        /// <summary>
        /// Gibt das Intervall an, in dem die Verfügbarkeit des Dienstes gepürft werden
        /// soll.
        /// </summary>
        [ConfigurationProperty("serviceAvailability", DefaultValue = "1.00:00:00")]
        public TimeSpan ServiceAvailability
        {
            // Defaults to "1.00:00:00", which is one day.
            get { return (TimeSpan)this["serviceAvailability"]; }
            set { this["serviceAvailability"] = value; }
        }
    }
}
