/*
 * Kind of key: X.509 certificate, PGP key or TLS certificate.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum KeyType
    {
        None,
        X509Certificate,
        PgpKey,
        TlsCertificate
    }
}
