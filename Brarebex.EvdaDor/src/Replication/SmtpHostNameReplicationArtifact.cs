using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Replication artefact of the new name of the evdador smtp server.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole, ReplicationPriority = ReplicationPriority.High)]
    public sealed class SmtpHostNameReplicationArtifact : ReplicationArtifact.Global
    {
        /// <summary>
        /// The host name is stored as given, with no null or format check.
        /// </summary>
        public SmtpHostNameReplicationArtifact(string hostName)
        {
            HostName = hostName;
        }

        public string HostName { get; private set; }
    }
}
