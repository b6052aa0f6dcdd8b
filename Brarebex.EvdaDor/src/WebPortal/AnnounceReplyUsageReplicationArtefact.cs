using System;

using JetBrains.Annotations;

using Brarebex.Net;
using Brarebex.EvdaDor.Replication;
using Brarebex.EvdaDor.Net.Smtp;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Defines a replication artefact that can be used to update reply usages.
	/// </summary>
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.WebPortal, ReplicationPriority = ReplicationPriority.AboveNormal)]
	public class AnnounceReplyUsageReplicationArtefact : ReplicationArtifact.TenantBound
	{
		/// <summary>
		/// Gets the message sender.
		/// </summary>
		public EmailAddress Sender { get; }

		/// <summary>
		/// Gets the conversation id. It will be "<code>null</code>" if the
		/// message is no response.
		/// </summary>
		public string ConversationId { get; }

		/// <summary>
		/// Gets the amount of accepted recipients of the message.
		/// </summary>
		public int RepliesUsed { get; }

		/// <summary>
		/// Creates a new artefact from this envelope.
		/// </summary>
		/// <param name="sender">The sender of the message.</param>
		/// <param name="conversationId">The conversation ID of the message. May be null.</param>
		/// <param name="repliesUsed">The amount of accepted recipients. May not be null.</param>
		/// <param name="tenantId">The id of the tenant where the reply was sent to.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="repliesUsed"/> must be greater than zero.</exception>
		public AnnounceReplyUsageReplicationArtefact([NotNull] EmailAddress sender, [CanBeNull] string conversationId, int repliesUsed, int tenantId) : base(tenantId)
		{
			// repliesUsed is checked before sender, so a zero or negative count throws
			// ArgumentOutOfRangeException even when sender is null as well.
			if (repliesUsed <= 0) throw new ArgumentOutOfRangeException(nameof(repliesUsed));

			// The tenant id has already been passed to the base constructor and is not validated
			// here.
			Sender = sender ?? throw new ArgumentNullException(nameof(sender));
			// conversationId may be null, which marks a message that is not a response.
			ConversationId = conversationId;
			RepliesUsed = repliesUsed;
		}
	}
}
