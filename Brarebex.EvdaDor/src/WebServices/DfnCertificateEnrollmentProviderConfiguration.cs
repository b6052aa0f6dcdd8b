using System;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Settings of the DFN certificate enrollment provider.
    /// </summary>
    [Serializable]
    public class DfnCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        public string OperatorCertificateThumbprint { get; set; }

        public string CaName { get; set; }

        public int RegistrationAuthorityId { get; set; }

        public string CertificateRole { get; set; }

        /// <summary>
        /// Gets or sets the SHA-1 hash of the revocation password.
        /// </summary>
        public byte[] RevocationPasswordHash { get; set; }

        public bool PublishToDfnDirectory { get; set; }

        public string DepartmentOverride { get; set; }

        public string OrganizationOverride { get; set; }

        public string CityOverride { get; set; }

        public string StateOrProvinceOverride { get; set; }
    }
}
