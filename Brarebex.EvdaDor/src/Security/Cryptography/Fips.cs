using System;
using JetBrains.Annotations;
using Microsoft.Win32;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Contains methods to help work with the FIPS mode of the windows operating system.
    /// </summary>
    [PublicAPI]
    public static class Fips
    {
        /// <summary>
        /// Gets whether or not the FIPS compliance mode is enabled.
        /// </summary>
        public static bool IsEnabled => _IsEnabled.Value;

        /// <summary>
        /// Gets the storage for whether or not the FIPS mode was enabled at first-call time.
        /// </summary>
        private static readonly Lazy<bool> _IsEnabled = new Lazy<bool>(() => IsFipsComplianceEnabled());

        /// <summary>
        /// Returns whether or not the FIPS mode is enabled.
        /// </summary>
        /// <returns>true, whenever the FIPS mode is enabled.</returns>
        private static bool IsFipsComplianceEnabled()
        {
            // A missing key or value yields the default 0, so FIPS counts as disabled unless the
            // value is the integer 1. The result is cached by the Lazy above, so a later registry
            // change is not seen until the process restarts.
            try
            {
                object enabled = Registry.GetValue(@"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Control\Lsa\FIPSAlgorithmPolicy", "Enabled", 0);
                return enabled is int value && value == 1;
            }
            catch (PlatformNotSupportedException)
            {
                // A system without a registry has no such policy.
                return false;
            }
        }
    }
}
