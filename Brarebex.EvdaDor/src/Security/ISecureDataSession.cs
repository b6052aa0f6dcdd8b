using System;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Keeps per-method session based state. Concrete classes are stateful.
    /// </summary>
    public interface ISecureDataSession : IDisposable
    {
        /// <summary>
        /// The salt used for encryption.
        /// </summary>
        byte[] Salt { get; }

        /// <summary>
        /// Encrypts a secret with a specified salt
        /// </summary>
        /// <param name="input">The plaintext that shall be encrypted.</param>
        /// <returns>The encrypted secret.</returns>
        byte[] EncryptAndSecure(byte[] input);

        /// <summary>
        /// Decrypts a secret with a specified salt
        /// </summary>
        /// <param name="input">The cypherext to decrypt.</param>
        /// <param name="recoveryPassword">An old password which can be used to decrypt the message. May be null.</param>
        /// <returns>The secret</returns>
        byte[] DecryptAndAuthenticate(byte[] input, string recoveryPassword = null);
    }
}
