using System;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
    /// <summary>
    /// This is the configuration element storing the settings for <see cref="SecardeoConnection"/>
    /// </summary>
    [Serializable]
    public class SecardeoConnectionConfigurationElement : PublicLdapDirectoryConnectionConfigurationElement
    {
        /// <summary>
        /// The XML element name
        /// </summary>
        public const string ElementName = "secardeo";

        /// <inheritdoc />
        public override string ConfigurationElementName => ElementName;

        /// <inheritdoc />
        public override string Key => ElementName;
    }
}
