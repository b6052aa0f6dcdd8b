using System;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// A flags enumeration that specifies one or more certificate stores to
    /// open.
    /// </summary>
    [Flags]
    public enum CertificateStoreIds
    {
        /// <summary>
        /// No Flags specified.
        /// </summary>
        None,
        /// <summary>
        /// Bit flag that indicates that the certificate store is the
        /// <c>My</c> or <c>Personal</c> store.
        /// </summary>
        My = 0x01,
        /// <summary>
        /// Bit flag that indicates that the certificate store is the
        /// <c>TrustedPeople</c> store.
        /// </summary>
        TrustedPeople = 0x02,
        /// <summary>
        /// Bit flag that indicates that the certificate store is the
        /// <c>Intermediate</c> store.
        /// </summary>
        Intermediate = 0x04,
        /// <summary>
        /// Bit flag that indicates that the certificate store is the
        /// <c>Root</c> store.
        /// </summary>
        Root = 0x08,
        /// <summary>
        /// Bit flag that indicates a certificate store which is used to store certificates when the DKIM verification fails and the
        /// NSP can't guess why it fails. The administrator can manually decide if the certificates are safe or not.
        /// </summary>
        Quarantined = 0x10,
        /// <summary>
        /// All stores that are allowed to be used as a source to trust a certificate.
        /// </summary>
        AllTrusted = My | TrustedPeople | Intermediate | Root
    }
}
