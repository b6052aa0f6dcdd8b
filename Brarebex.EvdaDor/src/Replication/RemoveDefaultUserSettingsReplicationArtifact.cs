/*
 * Signals removal of a tenant's default user settings. It carries only the tenant id and goes to
 * the gateway and web portal roles, the same roles as
 * DefaultUserSettingsConfigurationReplicationArtefact.
 */
using System;
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Der Replikationsartefakt für standardmäßiges Entfernen der
    ///     <see cref="DefaultUserSettingsConfigurationReplicationArtefact" />
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)] 
    public class RemoveDefaultUserSettingsReplicationArtifact : ReplicationArtifact.TenantBound 
    { 
        public RemoveDefaultUserSettingsReplicationArtifact(int tenantId):base(tenantId) 
        { 
        } 
    } 
}
