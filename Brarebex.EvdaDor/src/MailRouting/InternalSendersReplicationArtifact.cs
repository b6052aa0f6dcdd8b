/*
 * Packages internal sender entries for replication to the gateway and user management roles. The
 * constructor stores the result of Execute on the given sequence. The setter is private, so
 * nothing outside the class can replace the stored sequence after construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using InfiniTec.Collection.Generic;
using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// A replication artifact containing the actual entries from the internal senders.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "DataContractSerializer doesn't work with static classes.")]
    public sealed class InternalSendersReplicationArtifact : ReplicationArtifact.Global
    {
        public IEnumerable<CorporateMailServer> InternalSenders { get; private set; }

        public InternalSendersReplicationArtifact(IEnumerable<CorporateMailServer> internalSenders)
        {
            // A null sequence is not checked before Execute is called on it.
            InternalSenders = internalSenders.Execute();
        }
    }
}
