using System;

using Brarebex.EvdaDor.Security;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Base of the records of a decryption of a mail.
    /// </summary>
    [Serializable]
    public abstract class Decryption : CryptographicOperationResult
    {
        protected Decryption(string error) : base(error)
        {
        }

        /// <summary>
        /// The stack trace of the exception that made the decryption fail.
        /// </summary>
        public abstract string ErrorStackTrace { get; }

        /// <summary>
        /// The type of the exception that made the decryption fail.
        /// </summary>
        public abstract string ErrorType { get; }

        public abstract KeyType KeyType { get; }

        public abstract DecryptionStatus DecryptionStatus { get; }

        public abstract EncryptionAlgorithm EncryptionAlgorithm { get; }
    }
}
