using System;

using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Event args for <see cref="PartnerSettingsChanged"/>
    /// </summary>
    public class DefaultPartnerSettingsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The changed default partner settings.
        /// </summary>
        public GlobalPartnerSettings DefaultPartnerSettings { get; }

        /// <summary>
        /// Creates an instance of <see cref="DefaultPartnerSettingsChangedEventArgs"/>
        /// </summary>
        /// <param name="defaultPartnerSettings"></param>
        public DefaultPartnerSettingsChangedEventArgs(GlobalPartnerSettings defaultPartnerSettings)
        {
            // Null is rejected here, so handlers of the event can read DefaultPartnerSettings
            // without a null check. The settings object is held as passed, not copied.
            DefaultPartnerSettings = defaultPartnerSettings ?? throw new ArgumentNullException(nameof(defaultPartnerSettings));
        }
    }
}
