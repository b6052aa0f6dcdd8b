using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Archiving
{
    /// <summary>
    /// Represents a replication artifact.
    /// This type must not contains a reference to any type that is not listed in the exchange type list.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
    public class TenantArchiveConnectorReplicationArtifact : ReplicationArtifact.TenantBound
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TenantArchiveConnectorReplicationArtifact"/> class.
        /// </summary>
        /// <param name="tenantId">
        /// The IDs of the target tenant.
        /// </param>
        /// <param name="connectors">
        /// The collection of archive connectors which will be replicated.
        /// </param>
        public TenantArchiveConnectorReplicationArtifact(int tenantId, ICollection<ArchiveConnector> connectors) : base(tenantId)
        {
            // The collection is kept by reference, not copied, so later changes by the caller show
            // up in the artifact. Every type it reaches, including each connector's configuration
            // and profiles, must be allowed for replication, as the class summary requires.
            Connectors = connectors;
        }

        /// <summary>
        /// Gets the collection of archive connectors which will be replicated.
        /// </summary>
        public ICollection<ArchiveConnector> Connectors { get; }
    }
}
