/*
 * Tracks PGP encryption for one recipient, stored as a raw address string along with the algorithm
 * and summaries of the keys used. The JSON constructor also restores the raw key bytes. The other
 * constructor leaves PgpKey null. The explicit IRecipientEncryption view parses the string into
 * zero or one EmailAddress on each enumeration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using JetBrains.Annotations;

using Brarebex.Net;
using Brarebex.EvdaDor.Security;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    public sealed class PgpEncryption : Encryption, IRecipientEncryption
    {
        /// <summary>
        /// The PGP key used to encrypt the message. May be null.
        /// </summary>
        public byte[] PgpKey { get; }

        public IEnumerable<PgpKeyMessageTrackSummary> PgpKeys { get; }
        /// <summary>
        /// Uses the raw recipient string, so a null recipient yields an Id ending in a dot.
        /// </summary>
        public override string Id => GetType().FullName + "." + Recipient;

        /// <summary>
        /// Stores pgpKeys as given, without a null check or copy, unlike the other constructor.
        /// </summary>
        [JsonConstructor]
        [Browsable(false)]
        public PgpEncryption([NotNull] string recipient,
            Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm encryptionAlgorithm,
            IEnumerable<PgpKeyMessageTrackSummary> pgpKeys,
            byte[] pgpKey)
            : base(null)
        {
            Recipient = recipient;
            EncryptionAlgorithm = encryptionAlgorithm;
            PgpKeys = pgpKeys;
            PgpKey = pgpKey;
        }

        /// <summary>
        /// Copies the keys with ToList so later changes to the source sequence do not alter this
        /// entry.
        /// </summary>
        public PgpEncryption([NotNull] string recipient, Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm encryptionAlgorithm, IEnumerable<PgpKeyMessageTrackSummary> pgpKeys)
            : base(null)
        {
            if (pgpKeys == null)
                // ReSharper disable once LocalizableElement
                throw new ArgumentNullException(nameof(pgpKeys));

            Recipient = recipient;
            EncryptionAlgorithm = encryptionAlgorithm;
            PgpKeys = pgpKeys.ToList();
        }

        /// <summary>
        /// The email address of the recipient.
        /// </summary>
        public string Recipient { get; }

        public override Brarebex.Security.Cryptography.Keys.EncryptionAlgorithm EncryptionAlgorithm { get; }

        protected override OperationType OperationType => OperationType.PgpEncryption;

        IEnumerable<EmailAddress> IRecipientEncryption.Recipients
        {
            get
            {
                // A null or empty recipient yields an empty sequence instead of a parse attempt.
                if (Recipient.IsNotNullOrEmpty())
                    yield return EmailAddress.Parse(Recipient);
            }
        }
    }
}
