/*
 * Adapts one configuration file, opened by path at machine level with no per-user overlay, to
 * IConfigurationManager for tests. Every member forwards to the Configuration object opened in the
 * constructor, so a section added through CreateSection reaches disk only after Save.
 */
using System.Configuration;
using Brarebex.Configuration;

namespace Security.Tests.Helpers
{
    /// <summary>
    /// The test's <see cref="IConfigurationManager"/> over one configuration file.
    /// </summary>
    public sealed class FileConfigurationManager : IConfigurationManager
    {
        private readonly System.Configuration.Configuration _Configuration;

        public FileConfigurationManager(string file)
        {
            _Configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = file }, ConfigurationUserLevel.None);
        }

        public ConnectionStringsSection ConnectionStrings => _Configuration.ConnectionStrings;

        /// <summary>
        /// The direct cast throws InvalidCastException if the named section is of another type.
        /// </summary>
        public T GetSection<T>(string name) where T : ConfigurationSection => (T)_Configuration.GetSection(name);

        public void CreateSection(string name, ConfigurationSection section) => _Configuration.Sections.Add(name, section);

        public void Save() => _Configuration.Save();
    }
}
