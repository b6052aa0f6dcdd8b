using System;

using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Base of the records of an encryption of a mail, or of the reason why it was not encrypted.
    /// </summary>
    [Serializable]
    public abstract class Encryption : CryptographicOperationResult
    {
        protected Encryption(string error) : base(error)
        {
        }

        /// <summary>
        /// The algorithm that encrypted the content.
        /// </summary>
        public abstract EncryptionAlgorithm EncryptionAlgorithm { get; }
    }
}
