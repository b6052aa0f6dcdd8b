using System; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Das Replikationsartefakt für standardmäßiges Entfernen der <see cref="DefaultDomainSettingReplicationArtifact"/> 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration (ReplicationTargetRoles.GatewayRole)] 
    public class RemoveDefaultDomainSettingReplicationArtifact : ReplicationArtifact.TenantBound 
    { 
        /// <summary>
        /// Carries only the tenant id; the receiving gateway removes the default domain settings of
        /// that tenant.
        /// </summary>
        public RemoveDefaultDomainSettingReplicationArtifact(int tenantId):base(tenantId) 
        { 
        } 
    } 
}
