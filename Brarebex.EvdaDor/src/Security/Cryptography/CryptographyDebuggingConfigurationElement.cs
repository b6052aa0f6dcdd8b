using System.Configuration;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Provide configuration access to cryptography debug entries.
    /// </summary>
    public sealed class CryptographyDebuggingConfigurationElement : ConfigurationElement
    {
        /// <summary>
        /// If true, decrypted content will be dumped to disk.
        /// </summary>
        [ConfigurationProperty("dumpDecryptedContentToDisk", DefaultValue = false)]
        public bool DumpDecryptedContentToDisk => (bool)this["dumpDecryptedContentToDisk"];
    }
}
