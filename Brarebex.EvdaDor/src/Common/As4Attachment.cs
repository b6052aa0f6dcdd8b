using System;

namespace Brarebex.EvdaDor.Common
{
    /// <summary>
    /// A payload (EDIFACT document) of an AS4 message.
    /// </summary>
    public class As4Attachment
    {
        public string DocumentType { get; init; }

        public string DocumentNumber { get; init; }

        public DateTimeOffset? DocumentDate { get; init; }

        public byte[] Content { get; init; }

        public byte[] Sha256Hash { get; init; }

        /// <summary>
        /// The digest algorithm of the payload's reference in the signature (URI and name).
        /// </summary>
        public string SignatureHashAlgorithmIdentifier { get; init; }

        public string SignatureHashAlgorithm { get; init; }

        /// <summary>
        /// The algorithm the payload was encrypted with (URI and name).
        /// </summary>
        public string SymmetricEncryptionAlgorithmIdentifier { get; init; }

        public string SymmetricEncryptionAlgorithm { get; init; }
    }
}
