using System;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Flags enum; Sign | Encrypt selects certificates usable for both operations.
    /// </summary>
    [Flags]
    public enum CertificateUsage
    {
        /// <summary>
        /// No usage flags are set.
        /// </summary>
        None,
        /// <summary>
        /// Select a certificate that can be used for digital signatures.
        /// </summary>
        Sign = 0x01,
        /// <summary>
        /// Select a certificate that can be used for encryption.
        /// </summary>
        Encrypt = 0x02
    }
}
