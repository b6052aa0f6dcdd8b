using Brarebex.Net;
using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Contains the result of <see cref="ICertificateSelector.FindCertificates"/> and <see cref="ICertificateSelector.FindSmimeEncryptionKeys"/>
    /// </summary>
    /// <typeparam name="T"><see cref="CertificateEntry"/> for <see cref="ICertificateSelector.FindCertificates"/> results and <see cref="PgpKeyEntry"/> for <see cref="ICertificateSelector.FindSmimeEncryptionKeys"/></typeparam>
    public class FindCertificateResult<T>
    {
        /// <summary>
        /// Creates an instance of <see cref="FindCertificateResult{T}"/>
        /// </summary>
        /// <param name="address">Which address the key was found for.</param>
        /// <param name="key">If present, the encryption key.</param>
        /// <param name="isActiveEncryptionKey">True if the key is the active encryption key</param>
        /// <param name="isActiveSigningKey">True if the key is the active signing key</param>
        public FindCertificateResult(EmailAddress address, T key, bool isActiveEncryptionKey, bool isActiveSigningKey)
        {
            // No argument is checked, so Address and Key may be null. For a value type T with no
            // key found, Key is default(T).
            Address = address;
            Key = key;
            // Both flags are taken as given and may be true together when one key is active for
            // both encryption and signing; nothing here checks them against the key.
            IsActiveEncryptionKey = isActiveEncryptionKey;
            IsActiveSigningKey = isActiveSigningKey;
        }

        /// <summary>
        /// Address the search was performed for
        /// </summary>
        public EmailAddress Address { get; private set; }

        /// <summary>
        /// The found key
        /// </summary>
        public T Key { get; private set; }

        /// <summary>
        /// Whether the key is the active encryption key
        /// </summary>
        public bool IsActiveEncryptionKey { get; private set; }

        /// <summary>
        /// Whether the key is the active signing key
        /// </summary>
        public bool IsActiveSigningKey { get; private set; }
    }
}
