using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Configuration section holding the Telekom De-Mail providers.
    /// </summary>
    public sealed class TelekomDeMailServiceConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// Open and Create both use this name, so changing it stops existing sections from being
        /// found.
        /// </summary>
        private const string SectionName = "brarebex.evdador.telekomdemailserviceconfigurationsection";

        /// <summary>
        /// The configured providers.
        /// </summary>
        [ConfigurationProperty("providers")]
        public TelekomDeMailProviderConfigurationElementCollection Providers
        {
            get { return (TelekomDeMailProviderConfigurationElementCollection)base["providers"]; }
        }

        /// <summary>
        /// Opens the section from the given configuration manager.
        /// </summary>
        /// <param name="configurationManager">The configuration manager to read from.</param>
        /// <returns>The existing section.</returns>
        public static TelekomDeMailServiceConfigurationSection Open(IConfigurationManager configurationManager)
        {
            if (configurationManager == null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            // This returns whatever the manager returns for the name; nothing here checks whether
            // the section exists.
            return configurationManager.GetSection<TelekomDeMailServiceConfigurationSection>(SectionName);
        }

        /// <summary>
        /// Creates a new section in the given configuration manager.
        /// </summary>
        /// <param name="configurationManager">The configuration manager to add the section to.</param>
        /// <returns>The created section.</returns>
        public static TelekomDeMailServiceConfigurationSection Create(IConfigurationManager configurationManager)
        {
            if (configurationManager == null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            // The section object is created here and then registered; callers change the returned
            // instance to fill it.
            var section = new TelekomDeMailServiceConfigurationSection();
            configurationManager.CreateSection(SectionName, section);
            return section;
        }
    }
}
