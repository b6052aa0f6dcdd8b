namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Format in which an exported certificate is held.
    /// </summary>
    public enum CertificateContainerType
    {
        None,
        Certificate,
        Pkcs12
    }
}
