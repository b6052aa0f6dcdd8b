/*
 * Summary of a public domain entry: presence of a domain certificate, email entry count,
 * encryption preference, trust values, filter sets, algorithm settings and language settings.
 */
using Brarebex.EvdaDor.Security.Cryptography;
using Brarebex.EvdaDor.Security.KeyManagement;
using Brarebex.EvdaDor.Trust;

namespace Brarebex.EvdaDor.WebServices
{
    public class PublicDomainEntrySummary
    {
        public string Domain { get; set; }

        public bool IsDomainCertificatePresent { get; set; }

        public int EmailEntryCount { get; set; }

        public CryptographicTechnologyPreference? PreferredEncryption { get; set; }

        public string SymmetricEncryptionPassword { get; set; }

        public DomainConnectionSecurityRequirement ConnectionSecurityRequirement { get; set; }

        public int TrustLevel { get; set; }

        public int Gravity { get; set; }

        public ContentFilterSetReference InboundContentFilterSet { get; set; }

        public ContentFilterSetReference OutboundContentFilterSet { get; set; }

        /// <summary>
        /// A nullable bool, so null is a third state besides true and false.
        /// </summary>
        public bool? AreAlgorithmsPinned { get; set; }

        /// <summary>
        /// Fully qualified because the Brarebex.Security.Cryptography.Keys namespace is not
        /// imported in this file.
        /// </summary>
        public Brarebex.Security.Cryptography.Keys.MessageIntegrityCheckAlgorithm? SignatureAlgorithm { get; set; }

        public Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm? EncryptionAlgorithm { get; set; }

        public UrlProtectionSettings UrlProtection { get; set; }

        public string EmailHintLanguage { get; set; }

        public string[] NotificationLanguages { get; set; }
    }
}
