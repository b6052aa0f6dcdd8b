using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// Encapsulates an encryption identifier for the AES algorithm
    /// </summary>
    public abstract class AesEncryptionIdentifier : EncryptionIdentifier
    {
        /// <summary>
        /// The key size.
        /// </summary>
        protected abstract int KeySize { get; }

        /// <summary>
        /// Constructs a new AES identifier.
        /// </summary>
        /// <param name="identifier">The identifier to use as value of the algorithm sequence.</param>
        protected AesEncryptionIdentifier(OidSlim identifier) : base(identifier)
        {
        }

        /// <summary>
        /// Constructs a new AES identifier using the given initialization vector (IV).
        /// </summary>
        /// <param name="identifier">The identifier to use as value of the algorithm sequence.</param>
        /// <param name="iv">The initialization vector (IV) to use.</param>
        protected AesEncryptionIdentifier(OidSlim identifier, byte[] iv) : base(identifier, new Asn1OctetString(iv))
        {
        }

        /// <summary>
        /// Constructs a new identifier by reading it from the given stream.
        /// </summary>
        /// <param name="reader">The reader to read the identifier from.</param>
        /// <param name="mode">The object identifier validation mode.</param>
        protected AesEncryptionIdentifier(System.IO.BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Assert)
            : base(reader, ReadElements, mode)
        {
        }

        /// <summary>
        /// Gets the factories that are responsible for the parameters.
        /// </summary>
        static readonly IAsn1Factory[] _ParserFactories = new IAsn1Factory[]
        {
            Asn1Factory<Asn1Null>.Default,
            Asn1Factory<Asn1OctetString>.Default
        };

        /// <summary>
        /// Reads the contents of the encryption algorithm.
        /// </summary>
        /// <param name="reader">The reader to use.</param>
        /// <returns>The elements contained.</returns>
        private static IEnumerable<Asn1Object> ReadElements(System.IO.BinaryReader reader)
        {
            // The object identifier must come first in the sequence. It is always read with
            // Assert, whatever mode was passed to the constructor.
            yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.Assert);
            // The parameter is read as a choice between only two types: an ASN.1 NULL, or an octet
            // string holding the IV.
            yield return Asn1Choice.Read(reader, _ParserFactories, false);
        }

        /// <summary>
        /// Construct the algorithm.
        /// </summary>
        /// <returns>The algorithm.</returns>
        public sealed override SymmetricAlgorithm CreateAlgorithm()
        {
            // This path is used for new encryption. No key or IV is assigned here, so the caller
            // supplies or generates them before use.
            var retval = System.Security.Cryptography.Aes.Create();
            // The key size comes from the subclass: 128, 192 or 256.
            retval.KeySize = KeySize;
            return retval;
        }

        /// <summary>
        /// Returns the symmetric algorithm configured with the given key and the IV stored in the identifier.
        /// </summary>
        /// <param name="key">The key to use.</param>
        /// <returns>The symmetric algorithm.</returns>
        public sealed override SymmetricAlgorithm GetAlgorithm(byte[] key)
        {
            // KeySize is not set from the subclass here. Assigning Key makes the key length decide
            // the size: 16 bytes gives 128 bits and 32 bytes gives 256 bits.
            var retval = System.Security.Cryptography.Aes.Create();
            retval.Key = key ?? throw new ArgumentNullException(nameof(key));
            // This throws when the identifier holds a NULL parameter, so decryption needs an
            // identifier that carries an IV.
            retval.IV = GetIv();
            return retval;
        }

        /// <summary>
        /// Gets the initialization vector (IV) stored in the identifier.
        /// </summary>
        /// <returns>The initialization vector (IV).</returns>
        public override byte[] GetIv()
        {
            // Items[0] is the object identifier and Items[1] is the parameter. A missing second
            // element and a NULL parameter both mean there is no IV.
            if (Items.Count < 2 || !(Items[1] is Asn1OctetString item)) throw new InvalidOperationException("No IV is present.");

            return item.GetValue();
        }

        /// <summary>
        /// Gets whether the algorithm provides authenticated encryption and only needs the key to decrypt.
        /// </summary>
        public override bool ProvidesAuthenticatedEncryption => false;
    }
}
