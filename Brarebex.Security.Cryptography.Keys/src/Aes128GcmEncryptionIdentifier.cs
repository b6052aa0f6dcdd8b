using Brarebex.Asn1.Primitives;
using System;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// Encapsulates an encryption identifier for the AES-128 GCM algorithm
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public sealed class Aes128GcmEncryptionIdentifier : AesGcmEncryptionIdentifier
    {
        /// <summary>
        /// Constructs a new AES128-GCM identifier.
        /// </summary>
        /// <param name="parameters">The GCM parameters to use.</param>
        public Aes128GcmEncryptionIdentifier(GcmParameters parameters) : base(Oids.Algorithms.Aes128Gcm, parameters)
        {
        }

        /// <summary>
        /// Constructs a new AES identifier.
        /// </summary>
        public Aes128GcmEncryptionIdentifier() : base(Oids.Algorithms.Aes128Gcm)
        {
        }

        /// <summary>
        /// Constructs a new identifier by reading it from the given stream.
        /// </summary>
        /// <param name="reader">The reader to read the identifier from.</param>
        /// <param name="mode">The object identifier validation mode.</param>
        public Aes128GcmEncryptionIdentifier(System.IO.BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Assert) : base(reader, mode)
        {
        }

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

            // If this identifier already has parameters, their AesIVLength is carried over;
            // otherwise the literal 12 is passed instead. The IV bytes always come from the
            // algorithm, never from this instance.
            return new Aes128GcmEncryptionIdentifier
            (
                HasParameters ?
                    new GcmParameters(algorithm.IV, Parameters.AesIVLength)
                :
                    new GcmParameters(algorithm.IV, 12));
        }

        /// <summary>
        /// The key size.
        /// </summary>
        protected override int KeySize => 128;
    }
}
