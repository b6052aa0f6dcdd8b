using System;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// This message is sent from the management role to gateway role, if the message tracking
    /// configuration has changed.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)]
    public sealed class MessageTrackingConfigurationReplicationArtifact : Global
    {
        /// <summary>
        /// Sent from the management role to the gateway role when the tracking configuration
        /// changes; all three flags are fixed at construction.
        /// </summary>
        public bool IsMessageTrackingEnabled { get; private set; }
        public bool AreSubjectsRecorded { get; private set; }
        public bool TrackInvalidSenderAndRecipients { get; private set; }

        /// <summary>
        /// Argument order matters: enabled, subjects recorded, track invalid sender and recipients.
        /// </summary>
        public MessageTrackingConfigurationReplicationArtifact(bool isMessageTrackingEnabled, bool areSubjectsRecorded, bool trackInvalidSenderAndRecipients)
        {
            IsMessageTrackingEnabled = isMessageTrackingEnabled;
            AreSubjectsRecorded = areSubjectsRecorded;
            TrackInvalidSenderAndRecipients = trackInvalidSenderAndRecipients;
        }
    }
}
