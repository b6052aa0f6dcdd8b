using Brarebex.EvdaDor.Legal;
using Brarebex.EvdaDor.Security.KeyManagement;
using Brarebex.EvdaDor.WebServices;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Defines the default settings for a partner.
    /// </summary>
    public class GlobalPartnerSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalPartnerSettings"/> class.
        /// </summary>
        /// <param name="preferredTechnology">The <see cref="CryptographicTechnologyPreference"/> used for the partner.</param>
        /// <param name="inboundContentFilterSet">The name of the content filter set applied to inbound mails.</param>
        /// <param name="outboundContentFilterSet">The name of the content filter set applied to outbound mails.</param>
        /// <param name="emailHintLanguage">The language used for email hint buttons not bound to a partner.</param>
        /// <param name="notificationLanguages">The language used for notifications in case of an unknown partner.</param>
        /// <param name="isDaneEnabled">True if dane is allowed for this partner.</param>
        /// <param name="urlProtection">The <see cref="UrlProtectionSettings"/> used for the partner.</param>
        public GlobalPartnerSettings(
            CryptographicTechnologyPreference preferredTechnology,
            string inboundContentFilterSet,
            string outboundContentFilterSet,
            string emailHintLanguage,
            string[] notificationLanguages,
            bool isDaneEnabled,
            UrlProtectionSettings urlProtection)
        {
            // The arguments are stored as given, with no null checks or copies, so the
            // NotificationLanguages array stays shared with the caller.
            PreferredTechnology = preferredTechnology;
            InboundContentFilterSet = inboundContentFilterSet;
            OutboundContentFilterSet = outboundContentFilterSet;
            UrlProtection = urlProtection;
            IsDaneEnabled = isDaneEnabled;
            EmailHintLanguage = emailHintLanguage;
            // For Default this is the same array instance as
            // GlobalSettings.DefaultNotificationLanguages, so changing an element of one changes
            // the other.
            NotificationLanguages = notificationLanguages;
        }

        /// <summary>
        /// The preferred <see cref="CryptographicTechnologyPreference"/> used for the partner.
        /// </summary>
        public CryptographicTechnologyPreference PreferredTechnology { get; }

        /// <summary>
        /// The name of the content filter set applied to inbound mails.
        /// </summary>
        public string InboundContentFilterSet { get; }

        /// <summary>
        /// The name of the content filter set applied to outbound mails.
        /// </summary>
        public string OutboundContentFilterSet { get; }

        /// <summary>
        /// The <see cref="UrlProtectionSettings"/> used for the partner.
        /// </summary>
        public UrlProtectionSettings UrlProtection { get; }

        /// <summary>
        /// True if dane is allowed for the partner.
        /// </summary>
        public bool IsDaneEnabled { get; }

        /// <summary>
        /// The language used for email hint buttons not bound to a partner.
        /// </summary>
        public string EmailHintLanguage { get; }

        /// <summary>
        /// The language used for notifications in case of an unknown partner.
        /// </summary>
        public string[] NotificationLanguages { get; }

        /// <summary>
        /// Gets the default <see cref="GlobalPartnerSettings"/>.
        /// </summary>
        public static readonly GlobalPartnerSettings Default = new GlobalPartnerSettings(
            CryptographicTechnologyPreference.Auto,
            string.Empty,
            string.Empty,
            GlobalSettings.DefaultEmailHintLanguage,
            GlobalSettings.DefaultNotificationLanguages,
            false,
            new UrlProtectionSettings()
            {
                TrustedEmails = UrlProtectionType.None,
                UntrustedEmails = UrlProtectionType.None,
                LinkTracking = false,
                RewriteUrlsInAttachmentsTrustedMails = null,
                RewriteUrlsInAttachmentsUntrustedMails = null,
                RewriteHostnamesTrustedMails = null,
                RewriteHostnamesUntrustedMails = null
            });
    }
}
