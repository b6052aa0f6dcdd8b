using System.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Einstellungen für das Einliefern von falsch zugestellten Mails
    /// </summary>
    public sealed class DispatchInvalidMailsConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// Einliefern von falsch zugestellten Mails aktiv
        /// </summary>
        [ConfigurationProperty("isEnabled", IsRequired = false, DefaultValue = false)]
        public bool IsEnabled
        {
            // Falls back to false when the attribute is absent.
            get { return (bool)this["isEnabled"]; }
            set { this["isEnabled"] = value; }
        }
    }
}
