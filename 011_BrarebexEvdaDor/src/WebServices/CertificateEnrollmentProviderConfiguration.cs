namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Settings of one certificate enrollment provider as the web services transfer them.
    /// </summary>
    public abstract class CertificateEnrollmentProviderConfiguration
    {
    }
}
