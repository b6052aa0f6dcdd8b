using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Holds configuration settings for Office365 automatic enrollment.
    /// </summary>
    public sealed class Office365AutoEnrollmentConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// The name of the configuration section in the web.config file.
        /// </summary>
        public const string ConfigurationSectionName = "brarebex.evdador.office365autoenrollmentconfigurationsection";

        /// <summary>
        /// Gets the configuration of the service root.
        /// </summary>
        [ConfigurationProperty("serviceRoot")]
        public Office365AutoEnrollmentServiceRootConfigurationelement ServiceRoot =>
            (Office365AutoEnrollmentServiceRootConfigurationelement)this["serviceRoot"];

        /// <summary>
        /// Restores the <see cref="Office365AutoEnrollmentConfigurationSection"/> from the
        /// configuration file.
        /// </summary>
        public static Office365AutoEnrollmentConfigurationSection Open(
            IConfigurationManager configurationManager)
        {
            // Both factory methods fail at once on a null manager instead of when first used.
            if (configurationManager == null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            // The result is whatever the manager returns for this section name.
            return configurationManager
                .GetSection<Office365AutoEnrollmentConfigurationSection>(
                    ConfigurationSectionName);
        }

        /// <summary>
        /// Creates a new instance of <see cref="Office365AutoEnrollmentConfigurationSection"/>.
        /// </summary>
        public static Office365AutoEnrollmentConfigurationSection Create(
            IConfigurationManager configurationManager)
        {
            if (configurationManager == null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            var section = new Office365AutoEnrollmentConfigurationSection();

            // The section is registered under ConfigurationSectionName before it is returned, so
            // the same name later finds it through Open.
            configurationManager.CreateSection(ConfigurationSectionName, section);

            return section;
        }
    }
}
