using System;
using System.Configuration;
using Brarebex.Configuration;

namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// These configuration elements contain configuration for the EvdaDor Web Portal connector.
    /// </summary>
    public class WebPortalConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// Defines the name under which the configuration section can be saved in the configuration file.
        /// </summary>
        protected const string ConfigurationSectionName = "brarebex.evdador.intranetservices.webportal";

        /// <summary>
        /// Gets the server configuration element.
        /// </summary>
        [ConfigurationProperty("server")]
        public WebPortalServerConfigurationElement Server
        {
            // A missing "server" element does not give null; the configuration system returns an
            // element populated with its defaults.
            get { return (WebPortalServerConfigurationElement) this["server"]; }
        }

        /// <summary>
        /// Gets the element containing the feature settings.
        /// </summary>
        /// <value>
        /// The feature settings.
        /// </value>
        [ConfigurationProperty("features")]
        public WebPortalFeatureConfigurationElement Features
        {
            get
            {
                // As with Server, a missing "features" element yields an element with its declared
                // defaults, so callers can read Features without a null check.
                return (WebPortalFeatureConfigurationElement) this["features"];
            }
        }

        /// <summary>
        /// Öffnet den Konfigurationsabschnitt.
        /// </summary>
        /// <returns>
        /// Ein Konfigurationsabschnitt vom Typ
        /// <see cref="WebPortalConfigurationSection" />.
        /// </returns>
        public static WebPortalConfigurationSection Open(IConfigurationManager configurationManager)
        {
            // The null check runs before the section lookup, so a missing manager throws
            // ArgumentNullException and not NullReferenceException.
            if (configurationManager is null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            return configurationManager.GetSection<WebPortalConfigurationSection>(ConfigurationSectionName);
        }

        /// <summary>
        /// Erstellt den Konfigurationsabschnitt.
        /// </summary>
        /// <returns>
        /// Ein Konfigurationsabschnitt vom Typ
        /// <see cref="WebPortalConfigurationSection" />.
        /// </returns>
        public static WebPortalConfigurationSection Create(IConfigurationManager configurationManager)
        {
            if (configurationManager is null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            var configuration = new WebPortalConfigurationSection();
            // The new section is registered under the same name Open reads from, so a later Open
            // finds it.
            configurationManager.CreateSection(ConfigurationSectionName, configuration);

            return configuration;
        }
    }
}
