using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using InfiniTec.Collection.Generic;
using Brarebex.Net;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.Security.Cryptography.Keys;
using Newtonsoft.Json;


namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Signature validation operation for S/MIME
    /// </summary>
    public sealed class SMimeSignatureValidation : SignatureValidation
    {
        /// <summary>
        /// Information about the validated signer.
        /// </summary>
        public IReadOnlyCollection<SMimeMessageTrackSignerInfo> SignerInfos { get; }

        /// <inheritdoc />
        public override SignatureStatus SignatureStatus { get; }

        /// <inheritdoc />
        [JsonIgnore]
        public override IEnumerable<string> AuthenticatedDomains { get
        {
            // Only a valid signature authenticates domains. Signers without a certificate are
            // skipped, and null addresses and null domains are dropped. Duplicates are merged
            // ignoring case, so Example.com and example.com give one entry.
            return SignatureStatus != SignatureStatus.Valid
                ? Enumerable.Empty<string>()
                : SignerInfos
                    .Where(signer => signer.Certificate != null)
                    .SelectMany(signer => signer.EmailAddresses, (signer, address) => address?.Domain)
                    .NotNull()
                    .Distinct(StringComparer.OrdinalIgnoreCase);
            } }

        /// <inheritdoc />
        [JsonIgnore]
        public override MessageIntegrityCheckAlgorithm SignatureAlgorithm => SignerInfos.Select(e => e.MessageIntegrityCheckAlgorithm).FirstOrDefault();

        /// <summary>
        /// Defines how closely the email addresses of the signer certificate should be matched against the message originator.
        /// </summary>
        public SMimeSignerAddressMatching RequiredSignerAddressMatching { get; }

        /// <summary>
        /// Describes how the email addresses of the signer certificate actually matched against the message originator.
        /// </summary>
        public SMimeSignerAddressMatching ActualSignerAddressMatching { get; }

        /// <summary>
        /// The message digest that was used for system-level signing.
        /// </summary>
        public byte[] MessageDigest { get; }

        /// <summary>
        /// Padding for private key decryption.
        /// </summary>
        public RSASignaturePaddingMode? Padding { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="SMimeSignatureValidation"/> class.
        /// </summary>
        /// <param name="signatureStatus">The result of the validation</param>
        /// <param name="signers">Information about the validated signatures.</param>
        /// <param name="requiredSignerAddressMatching">The expected outcome of matching the email addresses of the signer certificate against the message originator.</param>
        /// <param name="actualSignerAddressMatching">The actual outcome of matching the email addresses of the signer certificate against the message originator.</param>
        /// <param name="messageDigest">The message digest used for system-level MessageSigning.</param>
        /// <param name="padding">Padding for private key signature.</param>
        public SMimeSignatureValidation(SignatureStatus signatureStatus, IEnumerable<SMimeMessageTrackSignerInfo> signers, SMimeSignerAddressMatching requiredSignerAddressMatching, SMimeSignerAddressMatching actualSignerAddressMatching, byte[] messageDigest, RSASignaturePaddingMode? padding = RSASignaturePaddingMode.Pkcs1 ) : this(signatureStatus, null, signers, requiredSignerAddressMatching, actualSignerAddressMatching, messageDigest, null, padding)
        {
        }

        /// <summary>
        /// Accepts both the older "signers" property and signerInfos. When legacy signers are
        /// present they win and are converted with ToMessageTrackSummary. Otherwise signerInfos is
        /// copied into a list.
        /// </summary>
        [JsonConstructor]
        [System.ComponentModel.Browsable(false)]
        public SMimeSignatureValidation(SignatureStatus signatureStatus, [JsonProperty(PropertyName = "signers")] IReadOnlyCollection<SMimeSignerInfo> legacySigners, IEnumerable<SMimeMessageTrackSignerInfo> signerInfos, SMimeSignerAddressMatching requiredSignerAddressMatching, SMimeSignerAddressMatching actualSignerAddressMatching, byte[] messageDigest, string error = null, RSASignaturePaddingMode? padding = RSASignaturePaddingMode.Pkcs1 ) : base(error)
        {
            SignatureStatus = signatureStatus;
            RequiredSignerAddressMatching = requiredSignerAddressMatching;
            ActualSignerAddressMatching = actualSignerAddressMatching;
            MessageDigest = messageDigest;
            Padding = padding;

            if (legacySigners != null)
            {
                SignerInfos = MigrateSigners(legacySigners);
            }
            else
            {
                // If neither property is present, this throws ArgumentNullException, so
                // SignerInfos is never null.
                SignerInfos = signerInfos?.ToList() ?? throw new ArgumentNullException(nameof(signerInfos));
            }
        }

        private static IReadOnlyCollection<SMimeMessageTrackSignerInfo> MigrateSigners(IEnumerable<SMimeSignerInfo> items)
        {
            return items.Select(e => e.ToMessageTrackSummary()).ToList();
        }

        /// <inheritdoc />
        public override string Id => GetType().FullName + "." + SignerInfos.NotNull().Select(s => s.Certificate?.Thumbprint).NotNull().Join(":");

        /// <inheritdoc />
        public SMimeSignatureValidation(string error, SignatureStatus signatureStatus) : base(error)
        {
            // An empty list instead of null keeps Id and AuthenticatedDomains from failing on
            // error records. SignatureAlgorithm then yields the enum's default value.
            SignerInfos = new List<SMimeMessageTrackSignerInfo>();
            SignatureStatus = signatureStatus;
        }

        /// <inheritdoc />
        protected override OperationType OperationType => OperationType.SMimeSignatureVerification;
    }
}
