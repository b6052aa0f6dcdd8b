using Brarebex.EvdaDor.Archiving.Data;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Archiving
{
    /// <summary>
    /// Archive connector for storing and receiving emails from various sources.
    /// </summary>
    public class ArchiveConnector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveConnector"/> class.
        /// </summary>
        /// <param name="tenantId">
        /// The configuration tenant to use for this instance.
        /// </param>
        /// <param name="id">
        /// the ID of this archive connector.
        /// </param>
        /// <param name="name">
        /// The name of this archive connector.
        /// </param>
        /// <param name="configuration">
        /// The configuration containing all profiles and settings for this archive connector.
        /// </param>
        [JsonConstructor]
        public ArchiveConnector(int tenantId, int id, string name, ArchiveConnectorConfiguration configuration)
        {
            // Values are stored as given, with no null checks, so a null name or configuration is
            // accepted here. The JsonConstructor attribute makes Newtonsoft.Json call this
            // constructor, matching JSON properties to parameters by name, so renaming a parameter
            // changes which JSON field feeds it.
            TenantId = tenantId;
            Id = id;
            Name = name;
            Configuration = configuration;
        }

        /// <summary>
        /// Gets the configuration tenant to use for this instance.
        /// </summary>
        public int TenantId { get; }

        /// <summary>
        /// Gets the ID of this archive connector.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// Gets the configuration containing all profiles and settings for this archive connector.
        /// </summary>
        public ArchiveConnectorConfiguration Configuration { get; }

        /// <summary>
        /// Gets the name of this archive connector.
        /// </summary>
        public string Name { get; }
    }
}
