using System;
using System.ComponentModel;

using JetBrains.Annotations;

using Brarebex.Net;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Reason why no encryption was performed.
    /// </summary>
    public sealed class NoEncryptionPerformed : Encryption
    {
        /// <summary>
        /// Recipient that was processed. Contains the sender if no processing took place.
        /// </summary>
        public EmailAddress Recipient { get; }

        /// <summary>
        /// Reason why nothing was done to the recipient.
        /// </summary>
        public NoEncryptionReason Reason { get; }

        /// <summary>
        /// Rejects a null recipient because Id reads Recipient.Address.
        /// </summary>
        [JsonConstructor]
        [Browsable(false)]
        public NoEncryptionPerformed([NotNull] EmailAddress recipient, NoEncryptionReason reason)
            : base(null)
        {
            Recipient = recipient ?? throw new ArgumentNullException(nameof(recipient));
            Reason = reason;
        }

        /// <summary>
        /// Id is unique per recipient, so one entry per recipient can be told apart.
        /// </summary>
        public override string Id => GetType().FullName + "." + Recipient.Address;

        protected override OperationType OperationType => OperationType.NoEncryptionPerformed;

        /// <summary>
        /// Always None, since no encryption took place.
        /// </summary>
        public override Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm EncryptionAlgorithm => Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm.None;
    }
}
