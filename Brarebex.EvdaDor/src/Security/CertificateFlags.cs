using System;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Specifies the way certificates are retrieved from the certificate store.
    /// </summary>
    [Flags]
    public enum CertificateFlags
    {
        /// <summary>
        /// No flags specified.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Include invalid certificates.
        /// </summary>
        IncludeInvalidCertificates = 0x02,
        /// <summary>
        /// Include archived certificates.
        /// </summary>
        IncludeArchivedCertificates = 0x04
    }
}
