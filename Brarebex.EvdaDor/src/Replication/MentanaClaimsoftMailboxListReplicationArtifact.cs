using System; 
using System.Collections.Generic; 
using InfiniTec.Collection.Generic; 
using Brarebex.EvdaDor.MentanaClaimsoft; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Represents a list of Mentana-Claimsoft mailboxes 
    /// </summary> 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.UserManagementRole)] 
    public sealed class MentanaClaimsoftMailboxListReplicationArtifact : ReplicationArtifact.Global 
    { 
        /// <summary> 
        ///     A list of Mentana-Claimsoft mailboxes 
        /// </summary> 
        public IEnumerable<MentanaClaimsoftDeMailMailbox> Mailboxes { get; private set; } 

        /// <summary> 
        ///     Initializes a new instance of the <see cref="MentanaClaimsoftMailboxListReplicationArtifact" /> class. 
        /// </summary> 
        /// <param name="mailboxes">A collection containing ready-to-use mailboxes</param> 
        public MentanaClaimsoftMailboxListReplicationArtifact(IEnumerable<MentanaClaimsoftDeMailMailbox> mailboxes) 
        { 
            // The mailbox sequence is evaluated once; a null argument is not guarded here.
            Mailboxes = mailboxes.Execute(); 
        } 
    } 
}
