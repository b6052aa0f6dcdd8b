using System;
using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// An artifact for the replication of removing an address rewriting entry
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    public sealed class RemoveAddressRewritingEntryByHashReplicationArtifact : ReplicationArtifact.Global
    {
        /// <summary>
        /// Identifies the entry to remove on the gateway role.
        /// </summary>
        public long Hash { get; private set; }

        public RemoveAddressRewritingEntryByHashReplicationArtifact(long hash)
        {
            this.Hash = hash;
        }
    }
}
