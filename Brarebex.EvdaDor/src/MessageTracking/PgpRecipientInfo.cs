/*
 * Identifies a PGP recipient by key id alone, reusing that id for both the internal Id and the
 * display text.
 */
using System;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <inheritdoc />
    public sealed class PgpRecipientInfo : RecipientInfo
    {
        [JsonConstructor]
        public PgpRecipientInfo(string keyId)
        {
            KeyId = keyId ?? throw new ArgumentNullException(nameof(keyId));
        }

        /// <summary>
        /// The PGP key id.
        /// </summary>
        public string KeyId { get; }

        internal override RecipientInfoType Type => RecipientInfoType.PgpRecipient;

        [JsonIgnore]
        public override string Description => "PGP key with id " + KeyId;

        /// <summary>
        /// The bare key id, whereas Description prefixes it for display.
        /// </summary>
        internal override string Id => KeyId;
    }
}
