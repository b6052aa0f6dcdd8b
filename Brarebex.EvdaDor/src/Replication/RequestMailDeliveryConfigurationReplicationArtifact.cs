using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Used to request the mail delivery configuration.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public class RequestMailDeliveryConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
