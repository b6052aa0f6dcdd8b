namespace Brarebex.EvdaDor.Common
{
    /// <summary>
    /// A fault the validation of a certificate found.
    /// </summary>
    public enum CertificateError
    {
        NotTimeValid,
        Revoked,
        RevocationStatusUnknown,
        UntrustedRoot,
        NotCompliant
    }
}
