using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// Base class of AesGcmEncryptionIdentifier classes.
    /// </summary>
    public abstract class AesGcmEncryptionIdentifier : EncryptionIdentifier
    {
        /// <summary>
        /// Gets true, as this object uses the Galois/Counter authenticated encryption with additional data algorithm, aka GCM.
        /// </summary>
        public override bool ProvidesAuthenticatedEncryption => true;

        /// <summary>
        /// Maps "AuthenticatedAES" to the AES-GCM algorithm unless the machine has mapped it
        /// already.
        /// </summary>
        static AesGcmEncryptionIdentifier()
        {
            if (CryptoConfig.CreateFromName("AuthenticatedAES") == null)
                CryptoConfig.AddAlgorithm(typeof(AuthenticatedAesCng), "AuthenticatedAES");
        }

        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            // Order matters: the OID is read first and the GCM parameters second, so that they
            // land in Items[0] and Items[1], where Parameters reads them.
            yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.ContextDependent);
            yield return new GcmParameters(reader, Asn1IdentifierValidation.ContextDependent);
        }

        /// <summary>
        /// Create a new AesGcmEncryptionIdentifier instance with the given OID and parameters.
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="parameters"></param>
        protected AesGcmEncryptionIdentifier(OidSlim identifier, GcmParameters parameters) : base(identifier, parameters)
        {
        }

        /// <summary>
        /// Create a new AesGcmEncryptionIdentifier instance with the given OID and no parameters.
        /// </summary>
        /// <param name="identifier"></param>
        protected AesGcmEncryptionIdentifier(OidSlim identifier) : base(identifier)
        {
        }

        /// <summary>
        /// Create a new AesGcmEncryptionIdentifier instance from the given binary reader.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="mode"></param>
        protected AesGcmEncryptionIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.ContextDependent) : base(reader, ReadElements, mode)
        {
        }

        /// <summary>
        /// Create a new SymmetricAlgorithm object for this instance.
        /// </summary>
        public sealed override SymmetricAlgorithm CreateAlgorithm()
        {
            // CryptoConfig.CreateFromName returns null when no type is registered under
            // "AuthenticatedAES", so that name must be mapped before this runs.
            SymmetricAlgorithm algo = (SymmetricAlgorithm)CryptoConfig.CreateFromName("AuthenticatedAES");
            algo.KeySize = KeySize;

            return algo;
        }

        /// <summary>
        /// Gets true if this object was initialized with parameters.
        /// </summary>
        protected bool HasParameters => Items.Count > 1;

        /// <summary>
        /// Create a new SymmetricAlgorithm object for this instance using the given key.
        /// </summary>
        /// <param name="key">The key.</param>
        public sealed override SymmetricAlgorithm GetAlgorithm(byte[] key)
        {
            SymmetricAlgorithm algo = (SymmetricAlgorithm)CryptoConfig.CreateFromName("AuthenticatedAES");
            // A null result from CreateFromName also fails this test, so an unregistered name ends
            // here as InvalidOperationException.
            if (!(algo is IAuthenticatedSymmetricAlgorithm asa))
            {
                throw new InvalidOperationException($"The symmetric algorithm returned for AuthenticatedAES does not implement the interface {typeof(IAuthenticatedSymmetricAlgorithm).FullName}.");
            }
            asa.TagSize = Parameters.AesIVLength * 8;
            algo.Key = key;
            // The GCM nonce serves as the IV. This throws InvalidOperationException if the
            // instance was built without parameters.
            algo.IV = Parameters.AesNonce;
            return algo;
        }

        /// <summary>
        /// Gets the Parameters envelope or throws if not initialized.
        /// </summary>
        public GcmParameters Parameters
        {
            get
            {
                // Items[0] always holds the OID, so fewer than two items means the instance was
                // built from an OID alone.
                if (Items.Count < 2) throw new InvalidOperationException("No IV is present.");
                return (GcmParameters)Items[1];
            }
        }

        /// <summary>
        /// Gets the IV used for the encryption.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetIv()
        {
            // This throws, instead of returning null, when no parameters are present.
            return Parameters.AesNonce;
        }

        /// <summary>
        /// Gets the required key size for this algorithm identifier.
        /// </summary>
        protected abstract int KeySize { get; }
    }
}
