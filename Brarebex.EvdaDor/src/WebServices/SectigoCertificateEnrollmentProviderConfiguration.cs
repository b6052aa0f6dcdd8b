/*
 * Serializable Sectigo provider settings, copied unchanged into a Sectigo configuration element.
 * Unlike the other providers' integer secret ids, SecretId is nullable here, so it can be absent.
 */
using System;

namespace Brarebex.EvdaDor.WebServices
{
    [Serializable]
    public class SectigoCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        public string Username { get; set; }

        public int? SecretId { get; set; }

        public string CustomerUri { get; set; }

        public int SectigoProfileId { get; set; }

        public string SectigoProfileName { get; set; }

        public int SectigoOrganizationId { get; set; }

        public string SectigoOrganizationName { get; set; }

        public Brarebex.EvdaDor.Cryptography.Sectigo.SectigoKeyType SectigoKeyType { get; set; }

        public int Validity { get; set; }

        public bool OmitNames { get; set; }

        public string PseudoPrefix { get; set; }
        public string ServiceUrlOverride { get; set; }
    }
}
