/*
 * Shared settings for updating an identity. Subclasses decide where DomainName comes from:
 * DomainUpdateInfo returns its Domain, and MailAddressUpdateInfo returns the address's domain. The
 * nullable preference allows that setting to be absent.
 */
using Brarebex.EvdaDor.Security.Cryptography;
using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.WebServices
{
    public abstract class IdentityUpdateInfo
    {
        public abstract string DomainName { get; }

        public CertificateUpdateInfo CertificateUpdateInfo { get; set; }

        public PgpKeyUpdateInfo PgpKeyUpdateInfo { get; set; }

        public CryptographicTechnologyPreference? CryptographicTechnologyPreference { get; set; }

        public UrlProtectionSettings UrlProtection { get; set; }

        public string SymmetricEncryptionPassword { get; set; }

        public SMimeAlgorithms SMimeAlgorithms { get; set; }
    }
}
