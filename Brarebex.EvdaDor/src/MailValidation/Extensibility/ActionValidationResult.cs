/*
 * Represents the outcome of a mail action as an action, a reject reason and a message. It offers
 * shared instances for pass and loop detection, plus factory methods for spam, policy and success
 * results. The factories call the message provider once to fill Message and keep the provider for
 * later localized lookups. Equality and hashing cover only Message, Action and RejectReason, so
 * two results that differ only in their provider compare equal.
 */
using System;
using Newtonsoft.Json;
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    /// <summary>
    /// Summarizes the results of an action.
    /// </summary>
    public sealed class ActionValidationResult : IEquatable<ActionValidationResult>
    {
        public static readonly ActionValidationResult Success = new ActionValidationResult(MailAction.Pass, RejectReason.None, string.Empty, null);
        /// <summary>
        /// This is a separate instance from Success, but it compares equal to it because equality
        /// checks field values, not only reference identity.
        /// </summary>
        public static readonly System.Threading.Tasks.Task<ActionValidationResult> SuccessAsync = System.Threading.Tasks.Task.FromResult(new ActionValidationResult(MailAction.Pass, RejectReason.None, string.Empty, null));

        public static readonly ActionValidationResult LoopDetected = new ActionValidationResult(MailAction.DropSilently, RejectReason.LoopDetected, string.Empty, null);

        /// <summary>
        /// The message which is used by the connector. This message might be passed to the communications partner depending on used protocol.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// The action to take.
        /// </summary>
        public MailAction Action { get; private set; }

        public RejectReason RejectReason { get; private set; }

        [JsonIgnore]
        public Func<string> LocalizedMessageProvider { get; private set; }


        private ActionValidationResult(MailAction action, RejectReason rejectReason, string message, Func<string> localizedMessageProvider)
        {
            Action = action;
            RejectReason = rejectReason;
            Message = message;
            LocalizedMessageProvider = localizedMessageProvider;
        }
        

        public static ActionValidationResult CreateForSpamOrVirus(bool rejectPermanently, Func<string> localizedMessageProvider)
        {
            if (localizedMessageProvider == null)
                throw new ArgumentNullException(nameof(localizedMessageProvider));

            // The provider is invoked immediately, so any exception it throws surfaces from this
            // factory. The text it returns at this moment becomes Message.
            return new ActionValidationResult(rejectPermanently ? MailAction.RejectPermanently : MailAction.RejectTemporatily, RejectReason.SpamOrVirus, localizedMessageProvider(), localizedMessageProvider);
        }

        public static ActionValidationResult CreateForPolicyViolation(MailAction mailAction, Func<string> localizedMessageProvider)
        {
            if (localizedMessageProvider == null)
                throw new ArgumentNullException(nameof(localizedMessageProvider));

            return new ActionValidationResult(mailAction, RejectReason.Policy, localizedMessageProvider(), localizedMessageProvider);
        }

        public static ActionValidationResult CreateForSuccess(string message)
        {
            // The provider here just returns the given message, so Message and the provider always
            // agree. The stored reason is Policy rather than None, so this result never equals
            // Success.
            return new ActionValidationResult(MailAction.Pass, RejectReason.Policy, message, () => message);
        }

        public bool Equals(ActionValidationResult other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(Message, other.Message) && Action == other.Action && RejectReason == other.RejectReason;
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
            var other = obj as ActionValidationResult;
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the three compared fields using the multiplier 397. A null Message
                // contributes 0, which reduces the value to (0 * 397 ^ (int)Action) * 397 ^
                // (int)RejectReason.
                return ((((Message != null) ? Message.GetHashCode() : 0) * 397) ^ (int)Action) * 397 ^ (int)RejectReason;
            }
        }

        public static bool operator ==(ActionValidationResult left, ActionValidationResult right)
        {
            // Calls the static object.Equals, which treats two nulls as equal and one null as
            // unequal before it delegates to Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(ActionValidationResult left, ActionValidationResult right)
        {
            return !Equals(left, right);
        }
    }
}
