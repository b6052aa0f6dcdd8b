/*
 * Settable holder for a certificate's subject, issuer, validity dates, thumbprint, validation
 * result strings and revocation check entries.
 */
using System;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
    public class TestCertificateResult
    {
        public string Subject { get; set; }
        public string Issuer { get; set; }

        public DateTime NotBefore { get; set; }
        public DateTime NotAfter { get; set; }

        /// <summary>
        /// Both arrays stay null until assigned, since no default is set.
        /// </summary>
        public string[] ValidationResult { get; set; }
        public RevocationCheckResult[] RevocationCheckUrls { get; set; }
        public string Thumbprint { get; set; }
    }
}
