namespace Brarebex.EvdaDor.ProxySystem
{
    /// <summary>
    /// The hash algorithm used by a TLS connection.
    /// </summary>
    public enum TlsHashAlgorithm
    {
        None = 0,
        /// <summary>
        /// Values equal the Windows CryptoAPI ALG_ID codes, so they must not be renumbered.
        /// </summary>
        MD5 = 0x8003,
        Sha1 = 0x8004,
        Sha256 = 0x800C,
        Sha384 = 0x800D,
        Sha512 = 0x800E
    }
}
