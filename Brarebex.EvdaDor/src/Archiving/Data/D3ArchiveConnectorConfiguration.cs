using System.Collections.Generic;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents an arbitrary connector that stores emails somewhere.
    /// </summary>
    public sealed class D3ArchiveConnectorConfiguration : ArchiveConnectorConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="D3ArchiveConnectorConfiguration"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this connector.
        /// </param>
        /// <param name="profiles">
        /// The profiles describing when to archive which email.
        /// </param>
        /// <param name="path">
        /// The path to store the files.
        /// </param>
        [Newtonsoft.Json.JsonConstructor]
        public D3ArchiveConnectorConfiguration(string name, IList<ArchiveProfileConfiguration> profiles, string path)
            : base(name, profiles)
        {
            // Path is stored unchecked; it may be null, empty or relative. The JSON property must
            // be named "path" to reach this parameter.
            Path = path;
        }

        /// <summary>
        /// Gets the path to store the files.
        /// </summary>
        public string Path { get; }
    }
}
