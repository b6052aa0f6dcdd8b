using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Configuration object for the <see cref="SslPlusCertificateEnrollmentProvider"/> class.
    /// </summary>
    public class SslPlusCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        /// <summary>
        /// Secret ID of the API key.
        /// </summary>
        public int ApiKeySecretId { get; set; }

        /// <summary>
        /// ID of the product to order.
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Name of the product to order.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Name of the certificate authority of the product.
        /// </summary>
        public string ProductCaName { get; set; }

        /// <summary>
        /// Length of the certificate validity in years.
        /// </summary>
        public int Years { get; set; }

        /// <summary>
        /// Department (OU) to use when requesting new certificates.
        /// </summary>
        public string DepartmentOverride { get; set; }

        /// <summary>
        /// Organization (O) to use  when requesting new certificates.
        /// </summary>
        public string OrganizationOverride { get; set; }

        /// <summary>
        /// City (L) to use when requesting new certificates.
        /// </summary>
        public string CityOverride { get; set; }

        /// <summary>
        /// State (S) to use when requesting new certificates.
        /// </summary>
        public string StateOrProvinceOverride { get; set; }
    }
}
