using System;

using Brarebex.EvdaDor.Dmarc;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    [Serializable]
    public sealed class ArcSealEntry : ExtendableValidationEntry
    {
        /// <summary>
        /// Shared instances for common failures without details; their domain, selector and
        /// algorithm fields are null or default.
        /// </summary>
        public static readonly ArcSealEntry NoDkimKeyAvailable = new ArcSealEntry(ArcSealResult.NoDkimKeyAvailable);
        public static readonly ArcSealEntry ChainAlreadyFailed = new ArcSealEntry(ArcSealResult.ChainAlreadyFailed);

        public string CryptoAlgorithm { get; }
        public string HashAlgorithm { get; }
        public string Domain { get; }
        public string Selector { get; }
        public DkimAlgorithm Algorithm { get; }

        public ArcSealResult Result { get; }

        protected override OperationType OperationType => OperationType.ArcSealEntry;

        /// <summary>
        /// Creates a new sign result from a domain, selector and algorithm.
        /// </summary>
        /// <param name="domain">The domain name of the signature.</param>
        /// <param name="selector">The selector name of the signature.</param>
        /// <param name="algorithm">The algorithm that was used to create the signature.</param>
        /// <exception cref="ArgumentException"><paramref name="domain"/> is null or empty.</exception>
        /// <exception cref="ArgumentException"><paramref name="selector"/> is null or empty.</exception>
        public ArcSealEntry(string domain, string selector, DkimAlgorithm algorithm) : base(null)
        {
            // A successful seal needs both domain and selector; these are checked before any state
            // is set.
            if (string.IsNullOrEmpty(domain))
            {
                throw new ArgumentException(@"Value cannot be null or empty.", nameof(domain));
            }

            if (string.IsNullOrEmpty(selector))
            {
                throw new ArgumentException(@"Value cannot be null or empty.", nameof(selector));
            }

            Result = ArcSealResult.Success;
            Selector = selector;
            Algorithm = algorithm;
            Domain = domain;

            // Splits the algorithm into display names, for example RsaSha256 becomes "RSA" and
            // "SHA-256". An unlisted algorithm throws, so adding a DkimAlgorithm member requires a
            // case here.
            var (cryptoAlgo, hashAlgo) = algorithm switch
            {
                DkimAlgorithm.RsaSha256 => ("RSA", "SHA-256"),
                DkimAlgorithm.RsaSha1 => ("RSA", "SHA-1"),
                DkimAlgorithm.Ed25519Sha256 => ("ED25519", "SHA-256"),
                _ => throw new ArgumentOutOfRangeException(nameof(algorithm), algorithm, null)
            };

            CryptoAlgorithm = cryptoAlgo;
            HashAlgorithm = hashAlgo;
        }

        /// <summary>
        /// Creates a new sign result that represents a failure.
        /// </summary>
        /// <param name="result">The result of the sign operation.</param>
        /// <exception cref="ArgumentException"><paramref name="result"/> is <see cref="ArcSealResult.Success"/></exception>
        public ArcSealEntry(ArcSealResult result) : base(null)
        {
            // Success is only allowed through the domain, selector and algorithm constructor, so a
            // successful entry always has signing details.
            if (result == ArcSealResult.Success)
            {
                throw new ArgumentException(@"This constructor may only be used for error states.");
            }

            Result = result;
        }

        /// <summary>
        /// Creates a new sign result that represents an error.
        /// </summary>
        /// <param name="message">An error message that describes the error.</param>
        public ArcSealEntry(string message) : base(message)
        {
            // A free-text error always maps to UnexpectedError.
            Result = ArcSealResult.UnexpectedError;
        }

        /// <summary>
        /// Used by Json.NET to restore all stored fields directly, skipping validation and the
        /// algorithm mapping, so the stored names round-trip unchanged.
        /// </summary>
        [JsonConstructor]
        private ArcSealEntry(
            string domain,
            string selector,
            ArcSealResult result,
            DkimAlgorithm algorithm,
            string hashAlgorithm,
            string cryptoAlgorithm,
            string error)
            : base(error)
        {
            Domain = domain;
            Selector = selector;
            Result = result;
            Algorithm = algorithm;
            CryptoAlgorithm = cryptoAlgorithm;
            HashAlgorithm = hashAlgorithm;
        }
    }
}
