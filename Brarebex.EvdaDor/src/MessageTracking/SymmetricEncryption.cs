using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Security.Cryptography;
using Brarebex.Net;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Base of the records of a password-based encryption of a file.
    /// </summary>
    [Serializable]
    public abstract class SymmetricEncryption : Encryption
    {
        protected SymmetricEncryption(string filename, SymmetricEncryptionStatus encryptionStatus, string error) : base(error)
        {
            Filename = filename;
            EncryptionStatus = encryptionStatus;
        }

        public string Filename { get; }

        public SymmetricEncryptionStatus EncryptionStatus { get; }

        public abstract SymmetricPasswordType PasswordType { get; protected set; }

        public abstract PasswordUnvavailabilityReason PasswordUnvavailabilityReason { get; protected set; }

        public abstract IEnumerable<EmailAddress> Recipients { get; protected set; }

        /// <summary>
        /// Records why the password is not available and clears it from the record.
        /// </summary>
        public void SetPasswordUnavailable(PasswordUnvavailabilityReason reason)
        {
            ClearPassword();
            PasswordUnvavailabilityReason = reason;
        }

        protected abstract void ClearPassword();
    }
}
