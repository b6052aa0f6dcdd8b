using System;
using System.Configuration;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Top level wrapper for the cryptography related configuration entries.
    /// </summary>
    [Serializable]
    public sealed class CryptographyConfigurationSection : ConfigurationSection
    {
        private const string SectionName = "brarebex.evdador.cryptography";

        /// <summary>
        /// Loads the configuration from the provided configuration.
        /// </summary>
        /// <param name="configurationManager">Instance to the <see cref="IConfigurationManager"/>.</param>
        /// <returns></returns>
        public static CryptographyConfigurationSection Open(IConfigurationManager configurationManager)
        {
            // The argument is checked before use so a null manager fails with a clear argument
            // error.
            if (configurationManager == null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            // The result depends on what the manager returns for this section name when nothing
            // has been stored yet.
            return configurationManager.GetSection<CryptographyConfigurationSection>(CryptographyConfigurationSection.SectionName);
        }

        /// <summary>
        /// Creates a new configurations section.
        /// </summary>
        /// <param name="configurationManager">Instance to the <see cref="IConfigurationManager"/></param>
        /// <returns></returns>
        public static CryptographyConfigurationSection Create(IConfigurationManager configurationManager)
        {
            if (configurationManager == null)
            {
                throw new ArgumentNullException(nameof(configurationManager));
            }

            var section = new CryptographyConfigurationSection();
            // The new section is registered under the fixed section name so a later Open with the
            // same manager finds it.
            configurationManager.CreateSection(CryptographyConfigurationSection.SectionName, section);

            return section;
        }

        /// <summary>
        /// Provide configuration access to the certificate providers.
        /// </summary>
        [ConfigurationProperty("certificateProviders")]
        public CertificateProviderConfigurationElementCollection CertificateProviders => (CertificateProviderConfigurationElementCollection)this["certificateProviders"];

        /// <summary>
        /// Provide access to the debug configuration.
        /// </summary>
        [ConfigurationProperty("debugging")]
        public CryptographyDebuggingConfigurationElement Debugging => (CryptographyDebuggingConfigurationElement)this["debugging"];
    }
}
