/*
 * Defines an empty global artefact for the gateway role, flagged for high replication priority.
 */
using System;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole, ReplicationPriority = ReplicationPriority.High)]
    public class RequestRuleConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
