using System.Collections.Generic;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents an arbitrary connector that stores emails somewhere.
    /// </summary>
    public sealed class FileSystemArchiveConnectorConfiguration : ArchiveConnectorConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemArchiveConnectorConfiguration"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this connector.
        /// </param>
        /// <param name="profiles">
        /// The profiles describing when to archive which email.
        /// </param>
        /// <param name="path">
        /// The filesystem path to save the msg files into.
        /// </param>
        [JsonConstructor]
        public FileSystemArchiveConnectorConfiguration(string name, IList<ArchiveProfileConfiguration> profiles, string path)
            : base(name, profiles)
        {
            // Path is stored unchecked; it may be null, empty or relative. The JSON property must
            // be named "path" to reach this parameter.
            Path = path;
        }

        /// <summary>
        /// Gets the filesystem path to save the msg files into.
        /// </summary>
        public string Path { get; }
    }
}
