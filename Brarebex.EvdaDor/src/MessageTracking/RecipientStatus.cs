/*
 * Mutable delivery record for one recipient. Only the address is fixed: it is set once in the
 * constructor, which throws ArgumentNullException on null. Status, message, target endpoint,
 * connection security, last attempt time (null until set) and send connector can all be changed at
 * any time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;

using Brarebex.Net;
using Brarebex.EvdaDor.ProxySystem;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    public sealed class RecipientStatus
    {
        public RecipientStatus(EmailAddress recipientAddress)
        {
            RecipientAddress = recipientAddress ?? throw new ArgumentNullException(nameof(recipientAddress));
        }

        public EmailAddress RecipientAddress { get; }

        public DeliveryStatus Status { get; set; }

        public string StatusMessage { get; set; }

        public IPEndPoint TargetHost { get; set; }

        public ConnectionSecurityDescription ConnectionSecurity { get; set; }

        public DateTime? LastSentAttempt { get; set; }

        public string SendConnector { get; set; }
    }
}
