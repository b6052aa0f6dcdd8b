/*
 * PGP provider settings. KeyConfiguration must be set before conversion or it throws, while
 * SigningKey may be null.
 */
using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.WebServices
{
    public class PgpKeyCertificateEnrollmentProviderConfiguration : CertificateEnrollmentProviderConfiguration
    {
        public PgpKeyConfiguration KeyConfiguration { get; set; }

        public PgpKeyValidity KeyValidity { get; set; }

        public SerializedKeyEntry SigningKey { get; set; }
    }
}
