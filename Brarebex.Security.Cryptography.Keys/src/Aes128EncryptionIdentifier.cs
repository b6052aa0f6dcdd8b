using Brarebex.Asn1.Primitives;
using System;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// Represents an AES-128 encryption identifier.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class Aes128EncryptionIdentifier : AesEncryptionIdentifier
    {
        /// <summary>
        /// Constructs a new AES identifier.
        /// </summary>
        public Aes128EncryptionIdentifier() : base(Oids.Algorithms.Aes128)
        {
        }

        /// <summary>
        /// Constructs a new AES identifier using the given initialization vector (IV).
        /// </summary>
        /// <param name="iv">The initialization vector (IV) to use.</param>
        public Aes128EncryptionIdentifier(byte[] iv) : base(Oids.Algorithms.Aes128, iv)
        {
        }

        /// <summary>
        /// Constructs a new identifier by reading it from the given stream.
        /// </summary>
        /// <param name="reader">The reader to read the identifier from.</param>
        /// <param name="mode">The object identifier validation mode.</param>
        public Aes128EncryptionIdentifier(System.IO.BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Assert) : base(reader, mode)
        {
        }

        /// <summary>
        /// The key size.
        /// </summary>
        protected override int KeySize => 128;

        /// <summary>
        /// Constructs a new instance of the identifier using the IV from the given algorithm.
        /// </summary>
        /// <param name="algorithm">The symmetric algorithm to obtain the IV from.</param>
        /// <returns>The encryption identifier.</returns>
        public override EncryptionIdentifier WithIV(SymmetricAlgorithm? algorithm)
        {
            // The check must come before the IV is read, so a null algorithm fails with the
            // parameter's name rather than a null reference.
            if (algorithm is null) throw new ArgumentNullException(nameof(algorithm));

            // Only the IV comes from the algorithm. The key size stays 128 from this class,
            // whatever size the algorithm was set to. The IV becomes the octet-string parameter of
            // the new identifier.
            return new Aes128EncryptionIdentifier(algorithm.IV);
        }

        /// <summary>
        /// Gets whether the algorithm provides authenticated encryption and only needs the key to decrypt.
        /// </summary>
        public override bool ProvidesAuthenticatedEncryption => false;
    }
}
