namespace Brarebex.EvdaDor.Cryptography.Sectigo
{
    /// <summary>
    /// Type and size of the key that Sectigo certificates are requested with.
    /// </summary>
    public enum SectigoKeyType
    {
        Rsa2048,
        Rsa3072,
        Rsa4096,
        EcP256,
        EcP384
    }
}
