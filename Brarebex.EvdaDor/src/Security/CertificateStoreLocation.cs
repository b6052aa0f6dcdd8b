namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Specifies the certificate store location to use.
    /// </summary>
    public enum CertificateStoreLocation
    {
        /// <summary>
        /// Not specified
        /// </summary>
        None,
        /// <summary>
        /// Indicates that a Windows certificate store is used.
        /// </summary>
        Windows,
        /// <summary>
        /// Indicates that one of the NSP certificate stores is used.
        /// </summary>
        Service
    }
}
