using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Represents the outcome of a replication
    /// </summary>
    [DataContract]
    public class ReplicationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationResult"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="processedArtifactIds">The processed artefact ids.</param>
        [JsonConstructor]
        public ReplicationResult(ReplicationResultStatus status, IReadOnlyCollection<Guid> processedArtifactIds)
        {
            Status = status;
            // A null id list becomes an empty array, so readers never need a null check.
            ProcessedArtifactIds = processedArtifactIds ?? Array.Empty<Guid>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicationResult"/> class.
        /// </summary>
        /// <param name="processedArtifactIds">The processed artefact ids.</param>
        public ReplicationResult(IReadOnlyCollection<Guid> processedArtifactIds)
            : this(ReplicationResultStatus.Finished, processedArtifactIds)
        {
        }

        /// <summary>
        /// Each access builds a new instance, because Status and ProcessedArtifactIds have public
        /// setters and a shared one could be changed by a caller.
        /// </summary>
        public static ReplicationResult Failed => new ReplicationResult(ReplicationResultStatus.Failed, Array.Empty<Guid>());

        public static ReplicationResult InProgress => new ReplicationResult(ReplicationResultStatus.InProgress, Array.Empty<Guid>());

        public static ReplicationResult NotReady => new ReplicationResult(ReplicationResultStatus.NotReady, Array.Empty<Guid>());

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        [DataMember]
        public ReplicationResultStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the artefact ids.
        /// </summary>
        /// <value>The artefact ids.</value>
        [DataMember]
        public IEnumerable<Guid> ProcessedArtifactIds { get; set; }
    }
}
