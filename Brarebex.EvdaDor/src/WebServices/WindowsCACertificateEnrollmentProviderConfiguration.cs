namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Provides properties for the Windows CA certificate enrollment feature.
    /// </summary>
    public class WindowsCACertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        /// <summary>
        /// Gets or sets the name of the Certificate Authority (CA) ("hostname\CA Name") 
        /// the certificates should be requested from, or empty if the first available 
        /// CA should be used.
        /// </summary>
        public string CertificateAuthority { get; set; }

        /// <summary>
        /// Gets or sets the DNS hostname of the new subject. Can be left empty in 
        /// which case the local computer's name is used.
        /// </summary>
        public string DnsHostName { get; set; }

        /// <summary>
        /// Gets or sets the key size in bits.
        /// </summary>
        public int KeySize { get; set; }

        /// <summary>
        /// Gets or sets the name of the certificate template used to requests the 
        /// certificates.
        /// </summary>
        public string TemplateName { get; set; }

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
        /// Gets or sets the department override.
        /// </summary>
        /// <value>The department override.</value>
        public string DepartmentOverride { get; set; }

        /// <summary>
        /// Gets or sets the city override.
        /// </summary>
        /// <value>The city override.</value>
        public string CityOverride { get; set; }
    }
}
