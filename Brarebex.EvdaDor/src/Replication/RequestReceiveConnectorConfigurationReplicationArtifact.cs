/*
 * Defines an empty serializable global artefact sent to the gateway role. Only its type carries
 * meaning.
 */
using System;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public class RequestReceiveConnectorConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
