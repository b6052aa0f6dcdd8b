namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Specifies the certificate store to use.
    /// </summary>
    public enum CertificateStoreId
    {
        /// <summary>
        /// No certificate store is specified.
        /// </summary>
        None,
        /// <summary>
        /// Indicates that the certificate store is the <c>My</c> or
        /// <c>Personal</c> store.
        /// </summary>
        My,
        /// <summary>
        /// Indicates that the certificate store is the <c>TrustedPeople</c>
        /// store.
        /// </summary>
        TrustedPeople,
        /// <summary>
        /// Indicates that the certificate store is the <c>Intermediate</c>
        /// store.
        /// </summary>
        Intermediate,
        /// <summary>
        /// Indicates that the certificate store is the <c>Root</c> store.
        /// </summary>
        Root,
        /// <summary>
        /// Indicates a certificate store which is used to store certificates when the DKIM verification fails and the
        /// NSP can't guess why it fails. The administrator can manually decide if the certificates are safe or not.
        /// </summary>
        Quarantined,
        /// <summary>
        /// Automatically pick a certificate store
        /// </summary>
        Auto,
        /// <summary>
        /// The sum of all stores
        /// </summary>
        All
    }
}
