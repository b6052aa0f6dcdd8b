/*
 * Abstract result of a signing operation that exposes its status and sender; an optional error
 * string goes to the base result.
 */
using Brarebex.Net;
using Brarebex.EvdaDor.Serialization;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    public abstract class SignatureSigning : CryptographicOperationResult
    {
        public abstract SigningStatus Status { get; }
        public abstract EmailAddress Sender { get; }
        protected SignatureSigning(string error = null) : base(error) { }
    }
}
