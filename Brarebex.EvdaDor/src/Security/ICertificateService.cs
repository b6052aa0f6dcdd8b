using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Finds certificates and PGP keys in the certificate stores. The caller of the library hands it in.
    /// </summary>
    public interface ICertificateService
    {
        /// <summary>
        /// Returns null when no certificate with the thumbprint is found.
        /// </summary>
        X509Certificate2 FindX509CertificateByThumbprint(int tenantId, string thumbprint, CertificateStoreId storeId, bool? isPrivateKeyRequired = null, CertificateStoreLocations storeLocations = CertificateStoreLocations.Service);

        /// <summary>
        /// Searches the stores of every tenant.
        /// </summary>
        X509Certificate2 FindX509CertificateByThumbprint(string thumbprint, CertificateStoreId storeId, bool? isPrivateKeyRequired = null, CertificateStoreLocations storeLocations = CertificateStoreLocations.Service);

        /// <summary>
        /// Returns null when no key with the footprint is found.
        /// </summary>
        IPgpKey FindPgpKeyByFootPrint(int tenantId, string footprint, CertificateStoreId storeId);
    }
}
