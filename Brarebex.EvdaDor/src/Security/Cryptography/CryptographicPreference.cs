/*
 * Prefers encryption or signature, while None leaves no preference set.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum CryptographicPreference
    {
        None,
        PreferEncryption,
        PreferSignature
    }
}
