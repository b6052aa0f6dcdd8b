using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Request the copy of the telekom configuration
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    [Obsolete("Obsoleted in 15.0 after removing Telekom DeMail provider.", true)]
    public class RequestTelekomConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
