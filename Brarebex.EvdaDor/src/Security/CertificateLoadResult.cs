namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Outcome of loading a key for a <see cref="WebServices.SerializedKeyEntry"/>.
    /// </summary>
    public enum CertificateLoadResult
    {
        NoCertificateSelected,
        Success,
        NotFound,
        Corrupted
    }
}
