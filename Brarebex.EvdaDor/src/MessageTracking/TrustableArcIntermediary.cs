using System.Collections.Generic;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// An ARC intermediary together with whether it is trusted.
    /// </summary>
    public class TrustableArcIntermediary : ArcIntermediary
    {
        /// <summary>
        /// Name and authentication results go to ArcIntermediary unchanged. This class only adds
        /// the trust decision.
        /// </summary>
        public TrustableArcIntermediary(string name, IReadOnlyList<ArcAuthenticationResult> authenticationResults, bool isTrusted) : base(name, authenticationResults)
        {
            IsTrusted = isTrusted;
        }

        /// <summary>
        /// Gets a value indicating whether the message was sent by a trustworthy intermediary
        /// </summary>
        public bool IsTrusted { get; }
    }
}
