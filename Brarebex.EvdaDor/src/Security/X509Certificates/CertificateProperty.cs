/*
 * Internal certificate property ids passed to CertSetCertificateContextProperty.
 */
namespace Brarebex.EvdaDor.Security.X509Certificates
{
    internal enum CertificateProperty
    {
        None = 0x00,
        CryptoProviderHandle = 0x01,
        NCryptKeyHandle = 0x4E,
    }
}
