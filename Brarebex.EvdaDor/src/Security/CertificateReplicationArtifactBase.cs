/*
 * Abstract tenant-bound replication artifact that adds a store id. The private setter means the id
 * is fixed in the constructor. It targets gateway and user-management roles.
 */
using System;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Security
{
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
    public abstract class CertificateReplicationArtifactBase : ReplicationArtifact.TenantBound
    {
        protected CertificateReplicationArtifactBase(int tenantId, CertificateStoreId storeId) : base(tenantId)
        {
            StoreId = storeId;
        }

        public CertificateStoreId StoreId { get; private set; }
    }
}
