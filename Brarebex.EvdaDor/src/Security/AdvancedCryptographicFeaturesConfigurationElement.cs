/*
 * Configuration element with one boolean attribute, areEnabled, read and written through the base
 * indexer; if the attribute is absent it reads as true.
 */
using System.Configuration;

using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security
{
    public sealed class AdvancedCryptographicFeaturesConfigurationElement : ConfigurationElement
    {
        [NotNull]
        [ConfigurationProperty("areEnabled", DefaultValue = true)]
        public bool AreEnabled
        {
            get => (bool)this["areEnabled"];
            set => this["areEnabled"] = value;
        }
    }
}
