using System;
using System.Diagnostics.CodeAnalysis;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Represents a replication artifact that requests the Mentana-Claimsoft configuration.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506: Avoid excessive class coupling", Justification = "Managed by code generation")]
    public class RequestMentanaClaimsoftConfigurationReplicationArtifact : ReplicationArtifact.Global
    {

    }
}
