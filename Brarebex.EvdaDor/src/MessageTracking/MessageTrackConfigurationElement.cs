using System;
using System.Configuration;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// A configuration element in the Gateway Role used to store settings about message tracks.
    /// </summary>
    public class MessageTrackConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Set to false to disable message tracking in EvdaDor.
        /// </summary>
        /// <remarks>
        /// Default is true.
        /// </remarks>
        [ConfigurationProperty("isEnabled", DefaultValue = true, IsRequired = false)]
        public bool IsEnabled
        {
            // ConfigurationProperty supplies the default true when the attribute is absent, so the
            // cast does not see null.
            get => (bool)this["isEnabled"];
            set => this["isEnabled"] = value;
        }

        /// <summary>
        /// Set to true to record subject lines in messages that pass through EvdaDor.
        /// </summary>
        /// <remarks>
        /// Default is false.
        /// </remarks>
        [ConfigurationProperty("includeSubjectInMessageTracks", DefaultValue = false, IsRequired = false)]
        public bool IncludeSubjectInMessageTracks
        {
            // Default false applies when the attribute is missing, so subjects are only recorded
            // when explicitly turned on.
            get => (bool)this["includeSubjectInMessageTracks"];
            set => this["includeSubjectInMessageTracks"] = value;
        }

        /// <summary>
        /// Location where message track files will be stored.
        /// </summary>
        public Uri MessageTrackDropLocation { get; internal set; }
    }
}
