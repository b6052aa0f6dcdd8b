/*
 * Stores the older, obsolete form of the header-from check result: whether the header From is
 * external, which local address it matched, whether the match was exact, and the DNS validation
 * result.
 */
using System;

using Brarebex.Net;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    [Serializable]
    [Obsolete("Use SenderRecipientValidationEntry instead.")]
    public class HeaderFromExternalValidationEntry : ExtendableValidationEntry
    {
        public bool IsHeaderFromExternal { get; }

        public EmailAddress LocalAddress { get; }

        public bool IsExactMatch { get; }

        public HeaderFromDnsValidationResult DnsValidationResult { get; }

        /// <summary>
        /// This is the only constructor and it always passes a null error to the base, so, unlike
        /// the other entries, this type has no error-only constructor.
        /// </summary>
        [JsonConstructor]
        public HeaderFromExternalValidationEntry(bool isHeaderFromExternal, EmailAddress localAddress, bool isExactMatch, HeaderFromDnsValidationResult dnsValidationResult) : base(null)
        {
            IsHeaderFromExternal = isHeaderFromExternal;
            LocalAddress = localAddress;
            IsExactMatch = isExactMatch;
            DnsValidationResult = dnsValidationResult;
        }

        protected override OperationType OperationType => OperationType.HeaderFromExternalValidationEntry;
    }
}
