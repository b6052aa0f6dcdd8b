using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Protects and unprotects secrets using the service encryption key.
    /// </summary>
    public interface ISecureDataService
    {
        /// <summary>
        /// Raised when the service encryption key changes, so cached protected data can be
        /// reloaded.
        /// </summary>
        event EventHandler<ServiceEncryptionKeyChangedEventArgs> ServiceEncryptionKeyChanged;
        byte[] Protect(X509Certificate2 certificate);
        /// <summary>
        /// The recovery password is optional and only matters for data protected under an older
        /// password.
        /// </summary>
        X509Certificate2 UnprotectCertificate(byte[] buffer, X509KeyStorageFlags keyStorageFlags, string recoveryPassword = null);
        byte[] Protect(string input);
        /// <summary>
        /// The salt passed here must be passed again to DecryptAndAuthenticate, or authentication
        /// fails.
        /// </summary>
        byte[] EncryptAndSecure(byte[] input, byte[] salt);
        byte[] DecryptAndAuthenticate(byte[] input, byte[] salt, string recoveryPassword = null);

        /// <summary>
        /// Unprotects a byte array and returns it.
        /// </summary>
        /// <param name="buffer">A buffer that contains the unprotected data. </param>
        /// <param name="recoveryPassword">Optional encryption password to unprotect old encrypted data. </param>
        /// <returns>An unprotected string decrypted from the specified buffer.</returns>
        string UnprotectString(byte[] buffer, string recoveryPassword = null);

        /// <summary>
        /// Initializes and opens a string in shared memory for exclusive use in unmanaged code.
        /// This can be used to open shared secrets that are protected by <see cref="ISecureDataService"/>.
        /// </summary>
        /// <typeparam name="TResult">The type of data to be returned by the action.</typeparam>
        /// <param name="action">A delegate to be executed while the string is accessible.</param>
        /// <returns></returns>
        TResult Protect<TResult>(Func<string, TResult> action);

        /// <summary>
        /// Open a protected string in memory and execute an action on its value.This will not convert
        /// the string into an unmanaged string: it will be handled in managed code.
        /// </summary>
        /// <typeparam name="TResult">The type of data to be returned by the action.</typeparam>
        /// <param name="action">A delegate to be executed while the string is accessible and
        /// contains the plaintext. After the call has finished, the plaintext will be zeroed out.</param>
        /// <returns></returns>
        TResult Unprotect<TResult>(Func<string, TResult> action);

        /// <summary>
        /// Changes the password used for authenticated encryption.
        /// </summary>
        /// <param name="password">The new password.</param>
        void ChangeEncryptionPassword(string password);

        /// <summary>
        /// Fetches the password currently used for authenticated encryption.
        /// </summary>
        /// <returns>The current password in plaintext.</returns>
        string GetEncryptionPassword();

        /// <summary>
        /// Gets a keyed hash algorithm that is initialized with the IV as key.
        /// </summary>
        /// <param name="iv">The initialization vector.</param>
        /// <returns></returns>
        HMAC GetHMAC(byte[] iv);

        /// <summary>
        /// Gets a default keyed hash algorithm.
        /// </summary>
        /// <returns></returns>
        HMAC GetHMAC();

        /// <summary>
        /// Protects an array.
        /// </summary>
        /// <param name="buffer">A buffer that contains the data to protect</param>
        /// <returns>A buffer that contains the secured data.</returns>
        byte[] Protect(byte[] buffer);

        /// <summary>
        /// Decrypts a secured buffer.
        /// </summary>
        /// <param name="buffer">The buffer to secure.</param>
        /// <param name="recoveryPassword">Old. The default security provider does not support this method.</param>
        /// <returns>The secured data.</returns>
        byte[] UnprotectBuffer(byte[] buffer, string recoveryPassword = null);

        /// <summary>
        /// Uses the given salt, for example to decrypt data that was stored together with its salt.
        /// </summary>
        ISecureDataSession CreateSecureDataSession(byte[] salt);

        /// <summary>
        /// Generates a new salt of the given length; read it from Salt and store it with the
        /// ciphertext.
        /// </summary>
        ISecureDataSession CreateSecureDataSession(int saltLength);
    }
}
