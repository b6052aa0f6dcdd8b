using System;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Specifies the certificate store location to use.
    /// </summary>
    [Flags]
    public enum CertificateStoreLocations
    {
        /// <summary>
        /// Not specified
        /// </summary>
        None,
        /// <summary>
        /// Indicates that a Windows certificate store is used.
        /// </summary>
        Windows = 0x01,
        /// <summary>
        /// Indicates that one of the NSP certificate stores is used.
        /// </summary>
        Service = 0x02
    }
}
