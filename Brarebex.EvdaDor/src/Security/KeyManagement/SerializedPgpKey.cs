using System;

using Brarebex.Collections.Generic;
using Brarebex.Net;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    /// Contains a PGP key in serialized form
    /// </summary>
    [Serializable]
    public sealed class SerializedPgpKey
    {
        /// <summary>
        /// Creates a new <see cref="SerializedPgpKey"/>
        /// </summary>
        /// <param name="publicKey">The raw content of a PGP key file</param>
        /// <param name="secretKey">The raw content of a secret PGP key file. May be <see langword="null" />.</param>
        /// <param name="footprint">The footprint of the key (16 characters). May be <see langword="null" />.</param>
        /// <param name="identity">The identity of the key owner. May be <see langword="null" />.</param>
        public SerializedPgpKey(byte[] publicKey, byte[] secretKey = null, string footprint = null, EmailAddressWithDisplayName identity = null)
        {
            // The public key is the one required part; null is rejected, though an empty array
            // passes through unchanged.
            PublicKey = publicKey ?? throw new ArgumentNullException(nameof(publicKey));
            // An empty secret key array is stored as null, so SecretKey is either null or
            // non-empty and callers only need one null check to know if a secret part exists.
            SecretKey = secretKey.IsNotNullOrEmpty() ? secretKey : null;
            Identity = identity;
            // The footprint is stored as given; its stated length of 16 characters is not checked
            // here.
            Footprint = footprint;
        }

        /// <summary>
        /// The raw content of a PGP key file
        /// </summary>
        public byte[] PublicKey { get; }

        /// <summary>
        /// Raw content of a secret PGP key file.
        /// </summary>
        public byte[] SecretKey { get; }

        /// <summary>
        /// The identity of the key owner.
        /// </summary>
        public EmailAddressWithDisplayName Identity { get; }

        /// <summary>
        /// The footprint of the key (16 characters).
        /// </summary>
        public string Footprint { get; }
    }
}
