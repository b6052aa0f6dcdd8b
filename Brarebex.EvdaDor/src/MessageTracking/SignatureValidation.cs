/*
 * Abstract result of checking a message signature that also serves as a sender authentication.
 * Derived types supply the signature status, the authenticated domains and the algorithm, and
 * Json.NET skips the last two when serializing.
 */
using System.Collections.Generic;
using Brarebex.Net;
using Brarebex.Security.Cryptography.Keys;

using Newtonsoft.Json;
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.MessageTracking
{
    public abstract class SignatureValidation : CryptographicOperationResult, ISenderAuthentication
    {
        protected SignatureValidation(string error = null) : base(error) { }
        public abstract SignatureStatus SignatureStatus { get; }

        [JsonIgnore]
        public abstract IEnumerable<string> AuthenticatedDomains { get; }

        [JsonIgnore]
        public abstract MessageIntegrityCheckAlgorithm SignatureAlgorithm { get; }
    }
}
