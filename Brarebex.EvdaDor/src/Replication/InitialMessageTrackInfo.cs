/*
 * Immutable record of a tracked message's initial delivery data: envelope and header addresses,
 * timing, delivery and reject status, connection details, attachments, validation entries and
 * activities. The constructor only copies its arguments into get-only properties and performs no
 * validation. It passes the recipient, activity and validation entry sequences through
 * MaterializeOrEmpty, while Attachments and RewrittenUrls keep the references they were given.
 */
using System;
using System.Collections.Generic;
using System.Net;

using InfiniTec.Collection.Generic;

using Brarebex.Net;
using Brarebex.EvdaDor.MailValidation;
using Brarebex.EvdaDor.MessageTracking;
using Brarebex.EvdaDor.ProxySystem;

namespace Brarebex.EvdaDor.Replication
{
	public class InitialMessageTrackInfo
	{
		public EmailAddress EnvelopeSender { get; }
		public EmailAddress EnvelopeSenderSanitized { get; }
		public IReadOnlyCollection<EmailAddress> EnvelopeRecipientsSanitized { get; }
		public IReadOnlyCollection<EmailAddress> EnvelopeRecipients { get; }
		public bool WasRelayedThroughCorporateMailServer { get; }
		public DateTime DeliveryStartTime { get; }
		public TimeSpan Duration { get; }
		public DeliveryStatus DeliveryStatus { get; }
		public IPAddress RemoteEndpoint { get; }
		public string Subject { get; }
		public string MessageId { get; }
		public long Size { get; }
		public ConnectionSecurityDescription ReceivingConnectionSecurity { get; }
		public string ReceiveConnectorName { get; }
		public Guid? RelatedMailId { get; }
		public IEnumerable<AttachmentInfo> Attachments { get; }
		public IEnumerable<ExtendableValidationEntry> Activities { get; }
		public ContentEncryptionMode ContentEncryptionMode { get; }
		public bool WasMailBlockedBecauseOfEncryption { get; }
		public bool WasExistingSignatureRemoved { get; }
		public RejectReason RejectReason { get; }
		public float Scl { get; }
		public IEnumerable<ValidationEntry> ValidationEntries { get; }
		public MailAction ValidationStatus { get; }
		public string RuleName { get; }
		public PolicyFailureHandling PolicyFailureHandling { get; }
		public LevelOfTrustValidationEntry LevelOfTrustValidationResult { get; }
		public string CoreAntispamReferenceId { get; }
		public IEnumerable<Uri> RewrittenUrls { get; }
		public EmailAddress HeaderFrom { get; }
		public bool WasLargeFilesUsed { get; }
		public bool DisableFlowGuard { get; }


		/// <summary>
		/// Argument order differs from property order: headerFrom comes second and the sanitized
		/// envelope values come near the end, so positional callers must follow this list;
		/// disableFlowGuard is the only optional parameter and defaults to false.
		/// </summary>
		public InitialMessageTrackInfo(
			EmailAddress envelopeSender,
			EmailAddress headerFrom,
			IEnumerable<EmailAddress> envelopeRecipients,
			bool wasRelayedThroughCorporateMailServer,
			DateTime deliveryStartTime,
			TimeSpan duration,
			DeliveryStatus deliveryStatus,
			IPAddress remoteEndpoint,
			string subject,
			string messageId,
			long size,
			ConnectionSecurityDescription receivingConnectionSecurity,
			IEnumerable<ExtendableValidationEntry> activities,
			string receiveConnectorName,
			Guid? relatedMailId,
			IEnumerable<AttachmentInfo> attachments,
			ContentEncryptionMode contentEncryptionMode,
			bool wasMailBlockedBecauseOfEncryption,
			bool wasExistingSignatureRemoved,
			RejectReason rejectReason,
			float scl,
			IEnumerable<ValidationEntry> validationEntries,
			MailAction validationStatus,
			string ruleName,
			PolicyFailureHandling policyFailureHandling,
			LevelOfTrustValidationEntry levelOfTrustValidationResult,
			string coreAntispamReferenceId,
			IEnumerable<Uri> rewrittenUrls,
			bool wasLargeFilesUsed,
			EmailAddress envelopeSenderSanitized,
			IEnumerable<EmailAddress> envelopeRecipientsSanitized,
			bool disableFlowGuard = false)
		{
			// No argument is null-checked, so reference values such as envelopeSender and
			// remoteEndpoint may be null and are stored as given.
			EnvelopeSender = envelopeSender;
			HeaderFrom = headerFrom;
			// EnvelopeRecipients, Activities and ValidationEntries go through MaterializeOrEmpty,
			// while the sanitized recipient list further down is handled differently.
			EnvelopeRecipients = envelopeRecipients.MaterializeOrEmpty();
			WasRelayedThroughCorporateMailServer = wasRelayedThroughCorporateMailServer;
			DeliveryStartTime = deliveryStartTime;
			Duration = duration;
			DeliveryStatus = deliveryStatus;
			RemoteEndpoint = remoteEndpoint;
			Subject = subject;
			MessageId = messageId;
			Size = size;
			ReceivingConnectionSecurity = receivingConnectionSecurity;
			Activities = activities.MaterializeOrEmpty();
			ReceiveConnectorName = receiveConnectorName;
			RelatedMailId = relatedMailId;
			// Stored as passed, so a deferred sequence is enumerated each time the property is
			// read and a null stays null; RewrittenUrls is treated the same way.
			Attachments = attachments;
			ContentEncryptionMode = contentEncryptionMode;
			WasMailBlockedBecauseOfEncryption = wasMailBlockedBecauseOfEncryption;
			WasExistingSignatureRemoved = wasExistingSignatureRemoved;
			RejectReason = rejectReason;
			Scl = scl;
			ValidationEntries = validationEntries.MaterializeOrEmpty();
			ValidationStatus = validationStatus;
			RuleName = ruleName;
			PolicyFailureHandling = policyFailureHandling;
			LevelOfTrustValidationResult = levelOfTrustValidationResult;
			CoreAntispamReferenceId = coreAntispamReferenceId;
			RewrittenUrls = rewrittenUrls;
			WasLargeFilesUsed = wasLargeFilesUsed;
			EnvelopeSenderSanitized = envelopeSenderSanitized;
			DisableFlowGuard = disableFlowGuard;
			// Because of the null-conditional operator, a null envelopeRecipientsSanitized stays
			// null instead of becoming empty, unlike EnvelopeRecipients; otherwise NotNull runs
			// before MaterializeOrEmpty.
			EnvelopeRecipientsSanitized = envelopeRecipientsSanitized?.NotNull().MaterializeOrEmpty();
		}
	}
}
