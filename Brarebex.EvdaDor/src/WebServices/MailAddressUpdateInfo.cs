/*
 * Identity update for a single mail address; DomainName is null when MailAddress is null, because
 * of the null-conditional access.
 */
using Brarebex.Net;

namespace Brarebex.EvdaDor.WebServices
{
    public sealed class MailAddressUpdateInfo : IdentityUpdateInfo
    {
        public EmailAddress MailAddress { get; set; }

        public override string DomainName => MailAddress?.Domain;

        public AddressRewritingUpdateInfo AddressRewriting { get; set; }

        public ContentFilterSetReference InboundContentFilterSet { get; set; }

        public ContentFilterSetReference OutboundContentFilterSet { get; set; }
    }
}
