/*
 * Configuration section with a nested advanced-features element and a boolean
 * allowOnlySecureAlgorithmsAccordingToBsiAndSogis, which is false by default. Open reads the
 * section by a fixed name through an IConfigurationManager and may yield null. Create builds a
 * section with default values, registers it under that same name, and returns it.
 */
using System;
using System.Configuration;

using JetBrains.Annotations;

using Brarebex.Configuration;

namespace Brarebex.EvdaDor.Security
{
    public class CryptographicEnvironmentConfigurationSection : ConfigurationSection
    {
        [NotNull]
        [ConfigurationProperty("advancedCryptographicFeatures")]
        public AdvancedCryptographicFeaturesConfigurationElement AdvancedCryptographicFeatures
        {
            // If the element is missing from the file, System.Configuration supplies one with its
            // defaults, so AreEnabled then reads true.
            get => (AdvancedCryptographicFeaturesConfigurationElement)this["advancedCryptographicFeatures"];
            set => this["advancedCryptographicFeatures"] = value;
        }

        [NotNull]
        [ConfigurationProperty("allowOnlySecureAlgorithmsAccordingToBsiAndSogis", DefaultValue = false)]
        public bool AllowOnlySecureAlgorithmsAccordingToBsiAndSogis
        {
            get => (bool)this["allowOnlySecureAlgorithmsAccordingToBsiAndSogis"];
            set => this["allowOnlySecureAlgorithmsAccordingToBsiAndSogis"] = value;
        }

        /// <summary>
        /// Open and Create share this name, so they address the same section.
        /// </summary>
        private const string ConfigurationSectionName = "brarebex.evdador.security.cryptographicenvironmentconfiguration";

        [CanBeNull]
        public static CryptographicEnvironmentConfigurationSection Open([NotNull] IConfigurationManager configurationManager)
        {
            if (configurationManager == null) throw new ArgumentNullException(nameof(configurationManager));

            // The annotation marks the result as possibly null, so callers must handle a missing
            // section.
            return configurationManager.GetSection<CryptographicEnvironmentConfigurationSection>(
                ConfigurationSectionName);
        }

        public static CryptographicEnvironmentConfigurationSection Create([NotNull] IConfigurationManager configurationManager)
        {
            if (configurationManager == null) throw new ArgumentNullException(nameof(configurationManager));

            // A new section holds the defaults: areEnabled true and the algorithm restriction
            // false.
            var cryptographicEnvironmentConfigurationSection = new CryptographicEnvironmentConfigurationSection();
            configurationManager.CreateSection(ConfigurationSectionName, cryptographicEnvironmentConfigurationSection);

            return cryptographicEnvironmentConfigurationSection;
        }
    }
}
