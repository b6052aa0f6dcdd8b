using System.Configuration;

namespace Brarebex.Configuration
{
    /// <summary>
    /// A configuration element collection that can be copied with copies of its elements.
    /// </summary>
    public interface IExportableConfigurationElementCollection
    {
        /// <summary>
        /// Creates a new collection of the same type with its values and exported copies of its elements.
        /// </summary>
        ConfigurationElementCollection Export();
    }
}
