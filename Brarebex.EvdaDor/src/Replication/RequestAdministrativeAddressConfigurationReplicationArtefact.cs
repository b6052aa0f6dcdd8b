/*
 * Defines a global replication artefact that carries a list of tenant ids and is routed to the
 * user-management role at above-normal priority.
 */
using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Notifies the gateway role about changes in the administrative addresses.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole, ReplicationPriority = ReplicationPriority.AboveNormal)]
    public class RequestAdministrativeAddressConfigurationReplicationArtefact : ReplicationArtifact.Global
    {
        public IEnumerable<int> TenantIds { get; }

        public RequestAdministrativeAddressConfigurationReplicationArtefact(IEnumerable<int> tenantIds)
        {
            // A null list is rejected with ArgumentNullException before MaterializeIfRequired
            // runs. An empty list is accepted.
            if (tenantIds == null)
            {
                throw new ArgumentNullException(nameof(tenantIds));
            }

            TenantIds = tenantIds.MaterializeIfRequired();
        }
    }
}
