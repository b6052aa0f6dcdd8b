/*
 * Records what attachment filtering did to a mail. Each AttachmentResult holds one attachment's
 * filter action and its affected recipients. The entry also records whether the mail was blocked
 * and for which recipients a TNEF attachment was converted. Create derives the blocked flag from
 * the actions. ForBlocked builds an entry from a list of blocked attachments and always sets the
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using InfiniTec.Collection.Generic;
using Brarebex.Net;
using Brarebex.EvdaDor.MailValidation;
using Brarebex.EvdaDor.Properties;
using Brarebex.EvdaDor.ServiceConfiguration;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
	public sealed class AttachmentManagementValidationEntry : ExtendableValidationEntry
	{
		public bool MailWasBlocked { get; }

		public IEnumerable<AttachmentResult> Actions { get; }

		/// <summary>
		/// True as soon as any one attachment result put the mail on hold, and false when Actions
		/// is empty.
		/// </summary>
		public bool MailWasPutOnHold => Actions.Any(x => x.MailWasPutOnHold);

		public IEnumerable<EmailAddress> TnefAttachmentConvertedForRecipients { get; }

		/// <summary>
		/// IsNullOrEmpty treats a null recipient sequence the same as an empty one.
		/// </summary>
		public bool IsTnefAttachmentConverted => !TnefAttachmentConvertedForRecipients.IsNullOrEmpty();

		public AttachmentManagementValidationEntry(
			IEnumerable<AttachmentResult> actions,
			bool mailWasBlocked) : this(actions, mailWasBlocked, Enumerable.Empty<EmailAddress>())
		{
		}

		[JsonConstructor]
		[Browsable(false)]
		public AttachmentManagementValidationEntry(
			IEnumerable<AttachmentResult> actions,
			bool mailWasBlocked,
			IEnumerable<EmailAddress> tnefAttachmentConvertedForRecipients
			) : base(null)
		{
			MailWasBlocked = mailWasBlocked;
			Actions = actions.MaterializeOrEmpty();
			TnefAttachmentConvertedForRecipients = tnefAttachmentConvertedForRecipients;
		}

		public static AttachmentManagementValidationEntry ForBlocked(IEnumerable<(string, SmtpContentFilterAction, IEnumerable<EmailAddress> Affected)> blockedAttachments)
		{
			// Each blocked attachment gets an AttachmentResult with the disarm, hold and password
			// flags all false. The entry is marked blocked whatever the individual actions are.
			return new AttachmentManagementValidationEntry(blockedAttachments.Select(e => new AttachmentResult(e.Item1, e.Item2, e.Affected, false, false, false)), true);
		}

		public static AttachmentManagementValidationEntry Create(IEnumerable<AttachmentResult> actions)
		{
			// materialized, typesafe (read only attachment result) data - used later on several places
			IReadOnlyCollection<AttachmentResult> collection = actions?.MaterializeOrEmpty();

			// A null actions argument makes the ?. chain yield null, which is turned into this
			// exception.
			if (collection == null)
			{
				throw new ArgumentNullException(nameof(actions));
			}

			// The mail counts as blocked only when every action type is Block. Because All is true
			// for no elements, an empty collection gives MailWasBlocked true.
			return new AttachmentManagementValidationEntry(collection, collection.All(a => a.Action.ActionType == SmtpContentFilterActionType.Block));
		}

		protected override OperationType OperationType => OperationType.AttachmentManagement;
	}

	public sealed class AttachmentResult
	{
		public string Filename { get; }
		public SmtpContentFilterAction Action { get; }

		public IEnumerable<EmailAddress> Recipients { get; }
		public bool IsContentDisarmed { get; }
		public bool MailWasPutOnHold { get; }
		public bool IsAttachmentPasswordProtected { get; }
		[JsonConstructor]
		public AttachmentResult(string filename, SmtpContentFilterAction action, IEnumerable<EmailAddress> recipients, bool isContentDisarmed, bool mailWasPutOnHold, bool isAttachmentPasswordProtected)
		{
			// A null file name is replaced by a resource text, so Filename is never null.
			Filename = filename ?? Resources.UnnamedAttachment;
			Action = action;
			IsContentDisarmed = isContentDisarmed;
			MailWasPutOnHold = mailWasPutOnHold;
			IsAttachmentPasswordProtected = isAttachmentPasswordProtected;
			IReadOnlyCollection<EmailAddress> collection = recipients?.MaterializeIfRequired();

			// Recipients is required. The check runs after the other properties are set, but the
			// constructor still fails.
			Recipients = collection ?? throw new ArgumentNullException(nameof(recipients));
		}

		/// <summary>
		/// Equality looks only at the file name and at the action cast to ContentFilterAction, and
		/// GetHashCode mixes the same two values. Recipients and the flags are ignored. The public
		/// override rules out a null other before calling this.
		/// </summary>
		private bool Equals(AttachmentResult other)
		{
			return string.Equals(Filename, other.Filename) && (ContentFilterAction)Action == (ContentFilterAction)other.Action;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			return obj is AttachmentResult && Equals((AttachmentResult)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return ((Filename?.GetHashCode() ?? 0) * 397) ^ Action.GetHashCode();
			}
		}
	}
}
