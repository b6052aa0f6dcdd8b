/*
 * Record identifying a certificate by thumbprint within a numeric tenant id.
 */
namespace Brarebex.EvdaDor.Security.X509Certificates
{
    public record TestCertificateRequest(int TenantId, string Thumbprint)
    {
    }
}
