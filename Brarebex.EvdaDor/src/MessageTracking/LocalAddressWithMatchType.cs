/*
 * Immutable value pairing a local email address with the match type found for it and whether DKIM
 * authenticated it; the constructor stores all three unchanged.
 */
using Brarebex.Net;

namespace Brarebex.EvdaDor.MessageTracking
{
    public readonly struct LocalAddressWithMatchType
    {
        public EmailAddress LocalAddress { get; }
        public HeaderFromExternalMatchType MatchType { get; }
        public bool IsAuthenticatedByDkim { get; }

        public LocalAddressWithMatchType(EmailAddress localAddress, HeaderFromExternalMatchType matchType, bool isAuthenticatedByDkim)
        {
            LocalAddress = localAddress;
            MatchType = matchType;
            IsAuthenticatedByDkim = isAuthenticatedByDkim;
        }
    }
}
