using System;

using Brarebex.EvdaDor.MessageTracking;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.EvdaDor.Security.Cryptography;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Represents information about the signature of a PGP message.
    /// </summary>
    public class PgpSignerInfo : IEquatable<PgpSignerInfo>
    {
        /// <summary>
        /// Initializes a new <see cref="PgpSignerInfo"/> instance.
        /// </summary>
        /// <param name="validationResult">The result of the validation.</param>
        /// <param name="identity">The identity of the sender.</param>
        /// <param name="hashalgorithm">The hash algorithm used for this signature.</param>
        /// <param name="keyId">The key id of the signer.</param>
        /// <param name="creationDate">The creation date of the PGP key.</param>
        /// <param name="expirationDate">The expiration date of the PGP key.</param>
        /// <param name="keyType">The type of algorithm used for the key.</param>
        /// <param name="keyLength">The length of the key in bits.</param>
        [JsonConstructor]
        public PgpSignerInfo(SignatureStatus validationResult, string identity, MessageIntegrityCheckAlgorithm hashalgorithm, string keyId,
            DateTime? creationDate = null,
            DateTime? expirationDate = null,
            PgpKeyAlgorithm keyType = PgpKeyAlgorithm.None,
            int keyLength = 0)
        {
            ValidationResult = validationResult;
            Identity = identity;
            Hashalgorithm = hashalgorithm;
            KeyId = keyId;

            CreationDate = creationDate;
            ExpirationDate = expirationDate;
            KeyType = keyType;
            KeyLength = keyLength;
        }

        /// <summary>
        /// Initializes a new <see cref="PgpSignerInfo"/> instance.
        /// </summary>
        /// <param name="keyId">The key id of the signer.</param>
        public PgpSignerInfo(string keyId)
        {
            // This constructor is for signatures whose key could not be found: only the key id is
            // known, and every other property keeps its default.
            ValidationResult = SignatureStatus.SignatureKeyMissing;
            KeyId = keyId ?? throw new ArgumentNullException(nameof(keyId));
        }

        /// <summary>
        /// Gets the result of the validation.
        /// </summary>
        public SignatureStatus ValidationResult { get; }

        /// <summary>
        /// Gets the hash algorithm used for this signature.
        /// </summary>
        public MessageIntegrityCheckAlgorithm Hashalgorithm { get; }

        /// <summary>
        /// Gets the creation date of the PGP key.
        /// </summary>
        public DateTime? CreationDate { get; }

        /// <summary>
        /// Gets the expiration date of the PGP key.
        /// </summary>
        public DateTime? ExpirationDate { get; }

        /// <summary>
        /// Gets the type of algorithm used for the key.
        /// </summary>
        public PgpKeyAlgorithm KeyType { get; }

        /// <summary>
        /// Gets the length of the key in bits.
        /// </summary>
        public int KeyLength { get; }

        /// <summary>
        /// Gets the key id of the signer.
        /// </summary>
        public string KeyId { get; }

        /// <summary>
        /// Gets the identity of the sender.
        /// </summary>
        public string Identity { get; }

        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="other">The object to compare with the current object. </param>
        public bool Equals(PgpSignerInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // KeyType and KeyLength are not compared, so two entries that differ only in those
            // count as equal; GetHashCode leaves them out too, which keeps the two consistent.
            return ValidationResult == other.ValidationResult
                   && Hashalgorithm == other.Hashalgorithm
                   && CreationDate.Equals(other.CreationDate)
                   && ExpirationDate.Equals(other.ExpirationDate)
                   && string.Equals(KeyId, other.KeyId)
                   && string.Equals(Identity, other.Identity);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so a subclass instance never equals a base instance
            // even when all fields agree.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PgpSignerInfo)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The multiply-xor mix is allowed to overflow, and unchecked keeps it from throwing in
            // a checked build.
            unchecked
            {
                var hashCode = (int)ValidationResult;
                hashCode = (hashCode * 397) ^ (int)Hashalgorithm;
                hashCode = (hashCode * 397) ^ CreationDate.GetHashCode();
                hashCode = (hashCode * 397) ^ ExpirationDate.GetHashCode();
                hashCode = (hashCode * 397) ^ (KeyId != null ? KeyId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Identity != null ? Identity.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion
    }
}
