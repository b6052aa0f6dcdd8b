namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// What a requested certificate is used for; <see cref="CertificatePurposeExtension"/> maps it to key usages.
    /// </summary>
    public enum CertificatePurpose
    {
        None = 0,
        ClientAuthentication,
        ServerAuthentication,
        EmailEncryption,
        EmailSigning
    }
}
