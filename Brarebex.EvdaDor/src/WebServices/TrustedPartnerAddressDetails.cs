using Brarebex.Net;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Contains data to create or update a trusted email address.
    /// </summary>
    public class TrustedPartnerAddressDetails : TrustedPartnerDetails
    {
        /// <summary>
        /// Gets or sets the email address to use for matching.
        /// </summary>
        /// <value>The email address to use for matching.</value>
        public EmailAddress MailAddress { get; set; }
    }
}
