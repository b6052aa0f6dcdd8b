using System;
using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Used to request the internal senders.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)]
    public class RequestInternalSendersReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
