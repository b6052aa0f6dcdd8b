namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Changes to the certificates of a domain or an address.
    /// </summary>
    public sealed class CertificateUpdateInfo
    {
    }
}
