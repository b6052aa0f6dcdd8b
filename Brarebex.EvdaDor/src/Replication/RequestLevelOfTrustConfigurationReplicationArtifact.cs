/*
 * Defines an empty serializable global artefact addressed to the gateway role.
 */
using System;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public class RequestLevelOfTrustConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
