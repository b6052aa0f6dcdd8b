using System;

using Brarebex.EvdaDor.WebServices;
using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Provides information on how to connect to a SwissSign server.
    /// </summary>
    [Serializable]
    public class SwissSignCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        /// <summary>
        /// Gets or sets the operator certificate to use for authentication.
        /// </summary>
        /// <value>The operator certificate.</value>
        public SerializedKeyEntry OperatorCertificate { get; set; }

        /// <summary>
        /// Gets or sets the account to use for authentication. Please use /r/n for new lines to authenticate in behalf of an organization.
        /// </summary>
        /// <value>The account to use for authentication.</value>
        public string Account { get; set; }

        /// <summary>
        /// Gets or sets the product name to use.
        /// </summary>
        /// <value>The product name to use.</value>
        public string Product { get; set; }

        /// <summary>
        /// Gets or sets the type of the product.
        /// </summary>
        /// <value>The type of the product.</value>
        public SwissSignProductType ProductType { get; set; }

        /// <summary>
        /// Gets or sets the organization override.
        /// </summary>
        /// <value>The organization override.</value>
        public string OrganizationOverride { get; set; }

        /// <summary>
        /// Gets or sets the country override.
        /// </summary>
        /// <value>The country override.</value>
        public string CountryOverride { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use the legacy URL.
        /// </summary>
        /// <value><c>true</c> if to use the legacy URL; otherwise, <c>false</c>.</value>
        public bool UseLegacyUrl { get; set; }

        /// <summary>
        /// Gets or sets the validity in years.
        /// </summary>
        public int ValidityInYears { get; set; }

        /// <summary>
        /// Gets or sets the pseudo prefix.
        /// </summary>
        public string PseudoPrefix { get; set; }
    }
}
