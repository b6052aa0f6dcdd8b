/*
 * Defines an empty serializable global artefact routed to the gateway role, whose type alone
 * carries the request.
 */
using System;

using Brarebex.EvdaDor;
using Brarebex.EvdaDor.Replication;

// ReSharper disable once CheckNamespace
namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public class RequestDigiSealConnectionConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
    }
}
