/*
 * Certificate key algorithms. Rsa is zero, so it is the default value.
 */
namespace Brarebex.EvdaDor.Security.X509Certificates
{
    public enum X509CertificateKeyType
    {
        Rsa = 0,
        Ecdsa = 1,
        Ed25519 = 2,
        X25519 = 3,
    }
}
