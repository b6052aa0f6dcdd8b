/*
 * Records the result of a greylisting decision as an immutable validation entry that
 * Newtonsoft.Json can write and read back. The public typed constructor converts the subnet and
 * sender address to strings and forwards everything to the JSON constructor. That constructor
 * stores the flags, action, strings and details with no error. A separate constructor records only
 * an error message and leaves every result property at its default. The OperationType override
 * tags the entry for the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brarebex.Net;
using Brarebex.EvdaDor.MailValidation;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    [Serializable]
    public class GreylistingActionEntry : ExtendableValidationEntry
    {
        public bool IsSclThresholdExceeded { get; }

        public bool IsMailAlreadyRejected { get; }

        public bool IsMailActionDeterminedBySenderAddressReputation { get; }

        public MailAction MailAction { get; }

        public string SenderNetwork { get; }

        public string SenderAddress { get; }

        public GreylistingActionDetail[] Details { get; }

        /// <summary>
        /// True for every MailAction except NoAction, and computed on each read, so it always
        /// agrees with MailAction.
        /// </summary>
        public bool IsActionExecuted => MailAction != MailAction.NoAction;

        public GreylistingActionEntry(
            bool         isSclThresholdExceeded,
            bool         isMailAlreadyRejected,
            bool         isMailActionDeterminedBySenderAddressReputation,
            MailAction   mailAction,
            Subnet       senderNetwork,
            EmailAddress senderAddress,
            IEnumerable<GreylistingActionDetail> details = null) : this(isSclThresholdExceeded, isMailAlreadyRejected, isMailActionDeterminedBySenderAddressReputation, mailAction, senderNetwork.ToString(), senderAddress?.ToString(), details?.ToArray())
        {
            if (senderNetwork == null)
                throw new ArgumentNullException(nameof(senderNetwork));
        }

        /// <summary>
        /// Newtonsoft.Json uses this constructor when deserializing and binds each parameter to the
        /// property of the same name; base(null) marks the entry as having no error.
        /// </summary>
        [JsonConstructor]
        public GreylistingActionEntry(
            bool isSclThresholdExceeded,
            bool isMailAlreadyRejected,
            bool isMailActionDeterminedBySenderAddressReputation,
            MailAction mailAction,
            string senderNetwork,
            string senderAddress,
            IEnumerable<GreylistingActionDetail> details = null) : base(null)
        {
            IsSclThresholdExceeded                       = isSclThresholdExceeded;
            IsMailAlreadyRejected                        = isMailAlreadyRejected;
            IsMailActionDeterminedBySenderAddressReputation = isMailActionDeterminedBySenderAddressReputation;
            MailAction                      = mailAction;
            SenderNetwork  = senderNetwork ?? throw new ArgumentNullException(nameof(senderNetwork));
            SenderAddress = senderAddress;
            // Null details become an empty array, so an entry built here never exposes a null
            // Details.
            Details       = details?.ToArray() ?? Array.Empty<GreylistingActionDetail>();
        }

        public GreylistingActionEntry(string error) : base(error)
        {
        }

        protected override OperationType OperationType => OperationType.GreylistingActionEntry;
    }
}
