using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Request the copy of the Mentana-Claimsoft Mailbox List
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public class RequestMentanaClaimsoftMailboxListReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
