/*
 * Internal ids passed to CertGetCertificateContextProperty and CryptSetProvParam. The members are
 * not listed in numeric order.
 */
namespace Brarebex.EvdaDor.Security.X509Certificates
{
    internal enum CryptParameter
    {
        None = 0,
        KeyExchangePin = 0x20,
        KeyProvInfo = 0x02,
        CryptoProviderHandle = 0x01,
        SmartcardInfo = 0x5b,
        AlgorithmBitLength = 0x5d,
    }
}
