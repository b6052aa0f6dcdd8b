using System.Collections.Generic;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Archiving.Data
{
    /// <summary>
    /// Represents an arbitrary connector that stores emails somewhere.
    /// </summary>
    public sealed class MailboxArchiveConnectorConfiguration : ArchiveConnectorConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MailboxArchiveConnectorConfiguration"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this connector.
        /// </param>
        /// <param name="profiles">
        /// The profiles describing when to archive which email.
        /// </param>
        [JsonConstructor]
        public MailboxArchiveConnectorConfiguration(string name, IList<ArchiveProfileConfiguration> profiles)
            : base(name, profiles)
        {
        }
    }
}
