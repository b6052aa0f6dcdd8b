/*
 * Carries SMTP protocol settings to the user-management and gateway roles: four timeouts, five
 * protocol response strings, an optional duplicate-mail detection window and a flag limiting
 * recipients to 100. The first constructor flattens two configuration elements into these
 * properties and rejects null for either element. The second, chosen by Json.NET, takes every
 * value as a separate parameter, so a receiver can rebuild the artefact from plain JSON values
 * without the configuration element types.
 */
using System;

using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole | ReplicationTargetRoles.GatewayRole)]
    public sealed class SmtpProtocolConfigurationReplicationArtifact : ReplicationArtifact.Global
    {
        public SmtpProtocolConfigurationReplicationArtifact(ConnectionTimeoutsConfigurationElement connectionTimeouts, ProtocolStringsConfigurationElement protocolStrings, TimeSpan? duplicateMailDetectionDuration, bool limitTo100RecipientsPerEmail)
        {
            if(connectionTimeouts == null)
            {
                throw new ArgumentNullException(nameof(connectionTimeouts));
            }

            if(protocolStrings == null)
            {
                throw new ArgumentNullException(nameof(protocolStrings));
            }

            ClientBodyTimeout = connectionTimeouts.ClientBodyTimeout;
            ClientEnvelopeTimeout = connectionTimeouts.ClientEnvelopeTimeout;
            TotalMessageSendTimeout = connectionTimeouts.TotalMessageSendTimeout;
            SendTimeout = connectionTimeouts.SendTimeout;
            // The duplicate-mail window and the recipient-limit flag come straight from the
            // parameters, not from either element. A null window stays null.
            DuplicateMailDetectionDuration = duplicateMailDetectionDuration;
            LimitTo100RecipientsPerEmail = limitTo100RecipientsPerEmail;

            ConnectionEnd = protocolStrings.ConnectionEnd;
            ConnectionRefused = protocolStrings.ConnectionRefused;
            MessageRefused = protocolStrings.MessageRefused;
            UnableToRelay = protocolStrings.UnableToRelay;
            Welcome = protocolStrings.Welcome;
        }

        /// <summary>
        /// Json.NET matches these parameters to JSON property names without regard to case.
        /// Renaming a parameter without renaming its property leaves that value at its default
        /// after deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public SmtpProtocolConfigurationReplicationArtifact(
            TimeSpan? duplicateMailDetectionDuration,
            string welcome,
            string unableToRelay,
            string messageRefused,
            string connectionRefused,
            string connectionEnd,
            TimeSpan sendTimeout,
            TimeSpan clientEnvelopeTimeout,
            TimeSpan clientBodyTimeout,
            TimeSpan totalMessageSendTimeout,
            bool limitTo100RecipientsPerEmail)
        {
            // This constructor makes no null checks. Strings missing from the JSON arrive as null,
            // and missing timeouts arrive as TimeSpan.Zero.
            DuplicateMailDetectionDuration = duplicateMailDetectionDuration;
            Welcome = welcome;
            UnableToRelay = unableToRelay;
            MessageRefused = messageRefused;
            ConnectionRefused = connectionRefused;
            ConnectionEnd = connectionEnd;
            SendTimeout = sendTimeout;
            ClientEnvelopeTimeout = clientEnvelopeTimeout;
            ClientBodyTimeout = clientBodyTimeout;
            TotalMessageSendTimeout = totalMessageSendTimeout;
            LimitTo100RecipientsPerEmail = limitTo100RecipientsPerEmail;
        }

        /// <summary>
        /// A null value means no duplicate-mail window was given. All properties are get-only, so
        /// the values are fixed once either constructor has run.
        /// </summary>
        public TimeSpan? DuplicateMailDetectionDuration { get; }
        public string Welcome { get; }
        public TimeSpan TotalMessageSendTimeout { get; }
        public string UnableToRelay { get; }
        public string MessageRefused { get; }
        public string ConnectionRefused { get; }
        public string ConnectionEnd { get; }
        public TimeSpan SendTimeout { get; }
        public TimeSpan ClientEnvelopeTimeout { get; }
        public TimeSpan ClientBodyTimeout { get; }
        public bool LimitTo100RecipientsPerEmail { get; }
    }
}
