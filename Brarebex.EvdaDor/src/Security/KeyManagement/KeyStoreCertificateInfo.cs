using System;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Information about a certificate that has to be removed from the key store
    /// </summary>
    [Serializable]
    public class KeyStoreCertificateInfo
    {
        /// <summary>
        /// The values are stored as given with no checks; the thumbprint may be null or empty. Both
        /// active flags may be true when one certificate is active for encryption and signing.
        /// </summary>
        public KeyStoreCertificateInfo(bool isActiveEncryptionCertificate, bool isActiveSigningCertificate, string thumbprint, KeyType keyType)
        {
            IsActiveEncryptionCertificate = isActiveEncryptionCertificate;
            IsActiveSigningCertificate = isActiveSigningCertificate;
            Thumbprint = thumbprint;
            KeyType = keyType;
        }

        /// <summary>
        /// Check whether the certificate is the active encryption certificate
        /// </summary>
        public bool IsActiveEncryptionCertificate { get; private set; }

        /// <summary>
        /// Check whether the certificate is the active signing certificate
        /// </summary>
        public bool IsActiveSigningCertificate { get; private set;}

        /// <summary>
        /// Thumbprint of the certificate
        /// </summary>
        public string Thumbprint { get; private set; }

        /// <summary>
        /// The <see cref="KeyType"/> the certificate contains
        /// </summary>
        public KeyType KeyType { get; private set; }
    }
}
