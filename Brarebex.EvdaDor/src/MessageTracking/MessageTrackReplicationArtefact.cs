using System;

using Brarebex.EvdaDor.MailValidation;
using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Definiert eine Message-Track, die im Management-Service via Replikation gespeichert wird.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.UserManagementRole, ReplicationPriority = ReplicationPriority.BelowNormal)]
    [Obsolete("Replaced by MessageTrack2ReplicationArtefact in 12.0")]
    public class MessageTrackReplicationArtefact : ReplicationArtifact.Global
    {
        /// <summary>
        /// Message track des Gateways
        /// </summary>
        public byte[] MessageTrack { get; private set; }

        /// <summary>
        /// Erstellt ein Objekt vom Typ MessageTrackReplicationArtefact
        /// </summary>
        /// <param name="messageTrack">Die übertragene Message-Track, die im Management-Service zu speichern ist.</param>
        public MessageTrackReplicationArtefact(byte[] messageTrack)
        {
            // The array is stored by reference and is not copied.
            MessageTrack = messageTrack;
        }
    }
}
