/*
 * Serializable DigiCert provider settings, copied into a DigiCert configuration element by
 * ConvertToConfigurationElement.
 */
using System;

namespace Brarebex.EvdaDor.WebServices
{
    [Serializable]
    public class DigiCertCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        public int OrganizationId { get; set; }

        /// <summary>
        /// Becomes the element's Years during conversion.
        /// </summary>
        public int ValidityInYears { get; set; }

        public int ApiKeySecretId { get; set; }

        public string ProductId { get; set; }
        public bool OmitNames { get; set; }

        public string PseudoPrefix { get; set; }
    }
}
