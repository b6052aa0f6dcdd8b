namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Choices for the sender signing and encryption
    /// </summary>
    public class SenderSignatureAndEncryptionSettings
    {
        /// <summary>
        /// A result that indicates no PGP encryption or signature key and no S/MIME signature key.
        /// </summary>
        public static readonly SenderSignatureAndEncryptionSettings None = new SenderSignatureAndEncryptionSettings(null, null);

        /// <summary>
        ///     Creates a new <see cref="SenderSignatureAndEncryptionSettings" /> instance.
        /// </summary>
        /// <param name="key">
        ///     The best PGP key that could be determined for signing and encryption. May be
        ///     <see langword="null" />.
        /// </param>
        /// <param name="sMimeSignatureKey">
        ///     The best S/MIME signing key that could be found. May be <see langword="null" />.
        /// </param>
        public SenderSignatureAndEncryptionSettings(IPgpKey key, SMimeSignatureKey sMimeSignatureKey)
        {
            // Either key may be null; None is the shared instance with both null, so callers test
            // the properties rather than compare against None alone.
            PgpKey = key;
            SMimeSignatureKey = sMimeSignatureKey;
        }

        /// <summary>
        /// The best PGP key that could be determined for signing and encryption
        /// </summary>
        public IPgpKey PgpKey { get; }

        /// <summary>
        /// The best S/MIME key that could be determined for signing and encryption
        /// </summary>
        public SMimeSignatureKey SMimeSignatureKey { get; }
    }
}
