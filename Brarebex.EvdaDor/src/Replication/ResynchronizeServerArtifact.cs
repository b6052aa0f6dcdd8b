using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Request the server to resync itself with the other servers with available information.
    /// </summary>
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole | ReplicationTargetRoles.GatewayRole, ReplicationPriority = ReplicationPriority.High)]
    [Serializable]
    public class ResynchronizeServerArtifact : ReplicationArtifact.Global
    {
    }
}
