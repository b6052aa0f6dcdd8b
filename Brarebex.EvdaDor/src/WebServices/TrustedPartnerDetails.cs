using System.Collections.Generic;

using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Base class for trusted partner elements.
    /// </summary>
    public abstract class TrustedPartnerDetails
    {
        /// <summary>
        /// Gets or sets a list of summaries of certificates associated with this entry.
        /// </summary>
        /// <value>A list of summaries.</value>
        public IList<CertificateSummary> CertificateSummaries { get; set; }

        /// <summary>
        /// Gets or sets a list of summaries of pgp keys associated with this entry.
        /// </summary>
        /// <value>A list of summaries.</value>
        public IList<PgpKeySummary> PgpKeySummaries { get; set; }

        /// <summary>
        /// Gets or sets the inbound content filter settings.
        /// </summary>
        /// <value>The inbound content filter settings.</value>
        public ContentFilterSetReference InboundContentFilterSet { get; set; }

        /// <summary>
        /// Gets or sets the outbound content filter settings.
        /// </summary>
        /// <value>The outbound content filter settings.</value>
        public ContentFilterSetReference OutboundContentFilterSet { get; set; }

        /// <summary>
        /// Gets or sets the culture used for hinting at the encryption of messages.
        /// </summary>
        /// <value>The email hint culture name.</value>
        public string EmailHintLanguage { get; set; }

        /// <summary>
        /// Gets or sets the cultures used for notifications.
        /// </summary>
        /// <value>The notification culture names.</value>
        public string[] NotificationLanguages { get; set; }

        /// <summary>
        /// Gets or sets the URL protection settings.
        /// </summary>
        /// <value>The URL protection settings.</value>
        public UrlProtectionSettings UrlProtection { get; set; }

        /// <summary>
        /// Gets or sets the symmetric encryption password.
        /// </summary>
        /// <value>The symmetric encryption password.</value>
        public string SymmetricEncryptionPassword { get; set; }
        
        /// <summary>
        /// Gets or sets the preferred encryption settings.
        /// </summary>
        public CryptographicTechnologyPreference? PreferredEncryption { get; set; }

        /// <summary>
        /// Gets or sets S/MIME algorithm preferences used when sending signed, encrypted or signed and encrypted messages.
        /// </summary>
        /// <value>S/MIME algorithm preferences.</value>
        public SMimeAlgorithms SMimeAlgorithms { get; set; }
    }
}
