using System;
using System.Runtime.Serialization;

using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Settings of one certificate enrollment provider as the web services transfer them. The known
    /// types let a serializer carry every provider type behind this base.
    /// </summary>
    [Serializable]
    [KnownType(typeof(SwissSignCertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(DTrustCertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(DigiCertCertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(GlobalSignCertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(GlobalSignAtlasCertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(SectigoCertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(AcmeTlsCertificateProviderConfiguration))]
    [KnownType(typeof(Office365IdentityCertificateProviderConfiguration))]
    [KnownType(typeof(PgpKeyCertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(WindowsCACertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(DfnCertificateEnrollmentProviderConfiguration))]
    [KnownType(typeof(SslPlusCertificateEnrollmentProviderConfiguration))]
    public abstract class CertificateEnrollmentProviderConfiguration
    {
        /// <summary>
        /// Gets or sets the id of the provider's configuration entry.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the display name of the provider.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the status of the provider's configuration.
        /// </summary>
        public ProviderStatus ProviderStatus { get; set; }

        /// <summary>
        /// Gets or sets whether certificates of this provider are published to OpenKeys.
        /// </summary>
        public bool PublishToOpenKeys { get; set; }
    }
}
