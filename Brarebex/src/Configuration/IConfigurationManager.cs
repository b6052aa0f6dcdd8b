using System.Configuration;

namespace Brarebex.Configuration
{
    /// <summary>
    /// Access to the configuration file of the running role. The program hands in its
    /// implementation; the configuration sections open and create themselves through it.
    /// </summary>
    public interface IConfigurationManager
    {
        /// <summary>
        /// Gets the connection strings of the configuration.
        /// </summary>
        ConnectionStringsSection ConnectionStrings { get; }

        /// <summary>
        /// Gets the section with the given name, or null when the configuration has none.
        /// </summary>
        T GetSection<T>(string name) where T : ConfigurationSection;

        /// <summary>
        /// Adds a new section under the given name.
        /// </summary>
        void CreateSection(string name, ConfigurationSection section);
    }
}
