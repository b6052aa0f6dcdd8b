/*
 * Domain connection security levels stored as short values 0 to 5. The middle values differ in
 * which certificates authentication accepts.
 */
namespace Brarebex.EvdaDor.Trust
{
    public enum DomainConnectionSecurityRequirement : short
    {
        None = 0,
        EncryptionOnly = 1,
        EncryptionAndAuthenticationWithTrustedCertificates = 2,
        EncryptionAndAuthenticationWithTrustedOrAssociatedCertificates = 3,
        EncryptionAndAuthenticationWithAssociatedCertificates = 4,
        EncryptionAndAuthenticationDisabled = 5
    }
}
