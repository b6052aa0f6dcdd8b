/*
 * Defines an empty sealed global artefact for the gateway role at high replication priority.
 */
using System;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole, ReplicationPriority = ReplicationPriority.High)]
    public sealed class RequestSmtpHostNameReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
