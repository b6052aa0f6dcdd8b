using Brarebex.Asn1.Primitives;
using System;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// Represents an AES-256 encryption identifier.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Aes256EncryptionIdentifier : AesEncryptionIdentifier
    {
        /// <summary>
        /// Constructs a new AES identifier.
        /// </summary>
        public Aes256EncryptionIdentifier() : base(Oids.Algorithms.Aes256)
        {
        }

        /// <summary>
        /// Constructs a new AES identifier using the given initialization vector (IV).
        /// </summary>
        /// <param name="iv">The initialization vector (IV) to use.</param>
        public Aes256EncryptionIdentifier(byte[] iv) : base(Oids.Algorithms.Aes256, iv)
        {
        }

        /// <summary>
        /// Constructs a new identifier by reading it from the given stream.
        /// </summary>
        /// <param name="reader">The reader to read the identifier from.</param>
        /// <param name="mode">The object identifier validation mode.</param>
        public Aes256EncryptionIdentifier(System.IO.BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Assert) : base(reader, mode)
        {
        }

        /// <summary>
        /// Gets the key size.
        /// </summary>
        protected override int KeySize => 256;

        /// <summary>
        /// Constructs a new instance of the identifier using the IV from the given algorithm.
        /// </summary>
        /// <param name="algorithm">The symmetric algorithm to obtain the IV from.</param>
        /// <returns>The encryption identifier.</returns>
        public override EncryptionIdentifier WithIV(SymmetricAlgorithm? algorithm)
        {
            // The check must come before the IV is read, so a null algorithm fails with the
            // parameter's name.
            if (algorithm is null) throw new ArgumentNullException(nameof(algorithm));

            // Only the IV is taken from the algorithm. The key size stays 256 from this class, and
            // the IV becomes the octet-string parameter.
            return new Aes256EncryptionIdentifier(algorithm.IV);
        }
    }
}
