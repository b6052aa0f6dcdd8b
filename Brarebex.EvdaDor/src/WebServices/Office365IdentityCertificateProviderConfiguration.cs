/*
 * Provider configuration without settings of its own; conversion copies only Id and Name.
 */
namespace Brarebex.EvdaDor.WebServices
{
    public class Office365IdentityCertificateProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
    }
}
