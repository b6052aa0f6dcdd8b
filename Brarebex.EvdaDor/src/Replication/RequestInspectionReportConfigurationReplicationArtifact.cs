/*
 * Defines a sealed global artefact for the gateway role that carries only a creation timestamp,
 * set once in the constructor.
 */
using System;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public sealed class RequestInspectionReportConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
        public DateTime CreateOn { get; private set; }

        public RequestInspectionReportConfigurationReplicationArtifact(DateTime createOn)
        {
            CreateOn = createOn;
        }
    }
}
