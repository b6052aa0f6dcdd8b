/*
 * Defines an empty serializable global artefact for the gateway role. Its type is the whole
 * message.
 */
using System;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public class RequestIPAddressConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
