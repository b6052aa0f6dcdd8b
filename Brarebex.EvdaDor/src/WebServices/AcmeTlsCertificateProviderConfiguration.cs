using System;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Settings of the ACME provider for TLS certificates.
    /// </summary>
    [Serializable]
    public class AcmeTlsCertificateProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        /// <summary>
        /// Gets or sets the token the provider logs in with.
        /// </summary>
        public string LoginToken { get; set; }
    }
}
