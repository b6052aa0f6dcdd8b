/*
 * Records that a message went out unsigned and why. Status is derived from the reason alone, and
 * the Id is keyed on the sender so each sender gets one entry.
 */
using System.ComponentModel;

using Brarebex.Net;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Marks that no signing was performed on the delivered message.
    /// </summary>
    public sealed class NoSigningPerformed : SignatureSigning
    {
        /// <summary>
        /// Reason why no signing was done.
        /// </summary>
        public NoSigningReason Reason { get; }

        /// <summary>
        /// A null sender falls back to EmailAddress.Empty, so Id can read Address without a null
        /// check.
        /// </summary>
        public override EmailAddress Sender => _Sender ?? EmailAddress.Empty;
        public override string Id => GetType().FullName + "." + Sender.Address;

        private readonly EmailAddress _Sender;

        [JsonConstructor]
        [Browsable(false)]
        public NoSigningPerformed(EmailAddress sender, NoSigningReason reason)
            : base(null)
        {
            Reason = reason;
            _Sender = sender;
        }

        protected override OperationType OperationType => OperationType.NoSigningPerformed;

        public override SigningStatus Status
        {
            get
            {
                // Only AlreadySigned counts as success; every other reason reports
                // NoSigningKeyAvailable, whatever the real cause.
                if (Reason == NoSigningReason.AlreadySigned)
                {
                    return SigningStatus.Success;
                }

                return SigningStatus.NoSigningKeyAvailable;
            }
        }
    }
}
