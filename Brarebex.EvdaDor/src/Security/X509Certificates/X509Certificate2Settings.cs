using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
    /// <summary>
    /// Settings for safe usage of the X509Certificate2 type.
    /// </summary>
    public static class X509Certificate2Settings
    {
        /// <summary>
        /// Cast from its raw value because .NET Standard 2.0 does not define EphemeralKeySet.
        /// </summary>
        private const X509KeyStorageFlags EphemeralKeySet = (X509KeyStorageFlags) 0x20;

        /// <summary>
        /// Keys stay exportable but are kept in memory, not persisted to disk.
        /// </summary>
        public const X509KeyStorageFlags DefaultKeyStorageFlags = X509KeyStorageFlags.Exportable | EphemeralKeySet;
    }
}
