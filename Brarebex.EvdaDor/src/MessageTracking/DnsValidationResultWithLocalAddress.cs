using Brarebex.Net;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The DNS check of the From header together with the local address it was made for.
    /// </summary>
    public sealed class DnsValidationResultWithLocalAddress
    {
        public HeaderFromDnsValidationResult DnsValidationResult { get; }
        public EmailAddress LocalAddress { get; }

        public DnsValidationResultWithLocalAddress(HeaderFromDnsValidationResult dnsValidationResult, EmailAddress localAddress)
        {
            DnsValidationResult = dnsValidationResult;
            LocalAddress = localAddress;
        }
    }
}
