/*
 * Input describing a partner domain to create, with its trust values, connection security,
 * encryption preferences, content filter sets, URL protection and language settings.
 */
using System.Collections.Generic;

using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.Security.Cryptography;
using Brarebex.EvdaDor.Security.KeyManagement;
using Brarebex.EvdaDor.Trust;

namespace Brarebex.EvdaDor.WebServices
{
    public sealed class PartnerDomainCreationInfo
    {
        public string Domain { get; set; }

        public DomainConnectionSecurityRequirement ConnectionSecurityRequirement { get; set; }

        public CryptographicTechnologyPreference? CryptographicTechnologyPreference { get; set; }

        public string SymmetricEncryptionPassword { get; set; }

        public int TrustLevel { get; set; }

        public int Gravity { get; set; }

        public ContentFilterSetReference InboundContentFilterSet { get; set; }

        public ContentFilterSetReference OutboundContentFilterSet { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add entries without creating the list first,
        /// unless a caller assigns null.
        /// </summary>
        public IList<SerializedKeyEntry> AssociatedCertificates { get; set; } = new List<SerializedKeyEntry>();

        /// <summary>
        /// Starts empty for the same reason as AssociatedCertificates.
        /// </summary>
        public IList<string> TrustedSubnets { get; set; } = new List<string>();

        public UrlProtectionSettings UrlProtection { get; set; }

        public SMimeAlgorithms SMimeAlgorithms { get; set; }

        public string EmailHintLanguage { get; set; }

        public string[] NotificationLanguages { get; set; }
    }
}
