using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Request the copy of the mail validation configuration
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public sealed class RequestMailValidationConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
