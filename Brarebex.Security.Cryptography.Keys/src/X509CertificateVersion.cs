namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The values are the encoded version numbers, so v3 is 2.
    /// </summary>
    public enum X509CertificateVersion
    {
        Version1 = 0,
        Version2 = 1,
        Version3 = 2
    }
}
