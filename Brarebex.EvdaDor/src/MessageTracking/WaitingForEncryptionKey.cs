using System;
using System.Collections.Generic;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Tracking information indicating that the message could not be encrypted because of missing keys.
    /// </summary>
    [Serializable]
    public sealed class WaitingForEncryptionKey : Encryption
    {
        /// <summary>
        /// The recipients of the message.
        /// </summary>
        public IEnumerable<EmailAddress> Recipients { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="WaitingForEncryptionKey"/> class.
        /// </summary>
        /// <param name="recipients">The recipients of the message.</param>
        [JsonConstructor]
        [System.ComponentModel.Browsable(false)]
        public WaitingForEncryptionKey(IEnumerable<EmailAddress> recipients) : base(null)
        {
            // Null recipients are rejected so that Id can always enumerate them. Id joins the
            // addresses with colons: recipients a@x and b@y give the type name followed by
            // ".a@x:b@y".
            Recipients = recipients?.MaterializeIfRequired() ?? throw new ArgumentNullException(nameof(recipients));
        }

        /// <inheritdoc />
        public override string Id => GetType().FullName + "." + Recipients.Select(e => e.Address).Join(":");

        /// <inheritdoc />
        protected override OperationType OperationType => OperationType.WaitingForEncryptionKey;

        /// <inheritdoc />
        public override EncryptionAlgorithm EncryptionAlgorithm => EncryptionAlgorithm.Unknown;
    }
}
