namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The content-encryption algorithms, and the key-encryption ones the tracking records name.
    /// RC2 is the 64 bit form and Aes256Cbc is Aes256.
    /// </summary>
    public enum EncryptionAlgorithm
    {
        None = 0,
        TripleDes,
        RC2_40,
        RC2_64,
        RC2_128,
        Aes128,
        Aes192,
        Aes256,
        Aes128Gcm,
        Aes256Gcm,
        Des,
        Blowfish,
        Cast5,
        Twofish256,
        Idea,
        RC4_40,
        RC4_64,
        RC4_128,
        Rsa,
        EcDhSha256Kek128,
        EcDhSha256Kek256,
        Unknown,
        RC2 = RC2_64,
        Aes256Cbc = Aes256
    }
}
