/*
 * RSA encryption padding: Pkcs15 or OptimalAsymmetricEncryptionPadding, with None unset.
 */
namespace Brarebex.EvdaDor.Security.KeyManagement
{
    public enum RsaEncryptionPadding
    {
        None,
        Pkcs15,
        OptimalAsymmetricEncryptionPadding
    }
}
