using System;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Contains the types of filters, that are applied to the trust certificates.
    /// </summary>
    [Flags]
    public enum TrustFilterTypes
    {
        /// <summary>
        /// Flags, so static and dynamic filters can both apply.
        /// </summary>
        None = 0x00,
        Static = 0x01,
        Dynamic = 0x02
    }
}
