using System;
using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// An artifact for the replication of requesting mentana text message providers
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)]
    public class RequestTextMessageProviderReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
