using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.Net;
using Brarebex.EvdaDor.Serialization;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// A message was not allowed to be sent because the sender was not allowed to send a message
    /// to the recipient.
    /// </summary>
    [Serializable]
    public class SenderNotAllowedEntry : ExtendableValidationEntry
    {
        /// <summary>
        /// The sender addresses that resulted in this entry
        /// </summary>
        public string[] Senders { get; }

        /// <summary>
        /// Maps each EmailAddress to its Address string and passes the result to the string-based
        /// constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SenderNotAllowedEntry(IEnumerable<EmailAddress> senders)
            : this(senders.Select(x => x.Address))
        {
            if (senders == null)
            {
                throw new ArgumentNullException(nameof(senders));
            }
        }

        [JsonConstructor]
        public SenderNotAllowedEntry(IEnumerable<string> senders)
            : base(null)
        {
            // The sequence is copied into an array, so later changes to the caller's collection do
            // not show up in Senders. A null sequence leaves Senders null.
            Senders = senders?.ToArray();
        }

        /// <summary>
        /// Records an error instead of senders; Senders stays null with this constructor.
        /// </summary>
        public SenderNotAllowedEntry(string error)
            : base(error)
        {
        }

        protected override OperationType OperationType => OperationType.SenderNotAllowedEntry;
    }
}
