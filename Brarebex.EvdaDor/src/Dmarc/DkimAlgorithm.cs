namespace Brarebex.EvdaDor.Dmarc
{
    /// <summary>
    /// The signing algorithms of DKIM and ARC signatures (RFC 6376, RFC 8463).
    /// </summary>
    public enum DkimAlgorithm
    {
        RsaSha256,
        RsaSha1,
        Ed25519Sha256,
    }
}
