using System.Collections.Generic;

using Brarebex.EvdaDor.Serialization;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents an arbitrary connector that stores emails somewhere.
    /// </summary>
    [JsonTypeInformation]
    public abstract class ArchiveConnectorConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveConnectorConfiguration"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this connector.
        /// </param>
        /// <param name="profiles">
        /// The profiles describing when to archive which email.
        /// </param>
        [JsonConstructor]
        protected ArchiveConnectorConfiguration(string name, IList<ArchiveProfileConfiguration> profiles)
        {
            // Profiles is kept by reference and may be null. The JsonTypeInformation attribute on
            // this abstract base lets the concrete connector type be restored when reading JSON.
            Name = name;
            Profiles = profiles;
        }

        /// <summary>
        /// Gets the name of this connector.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the profiles describing when to archive which email.
        /// </summary>
        public IList<ArchiveProfileConfiguration> Profiles { get; }
    }
}
