using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using InfiniTec.Collection.Generic;
using Brarebex.Net;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.EvdaDor.Security.KeyManagement;
using Brarebex.Security.Cryptography.Keys;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Encryption operation for S/MIME
    /// </summary>
    public sealed class SMimeEncryption : Encryption, IRecipientEncryption
    {
        /// <summary>
        /// The encrypted recipient.
        /// </summary>
        public EmailAddress Recipient { get; }

        /// <inheritdoc />
        public override EncryptionAlgorithm EncryptionAlgorithm { get; }

        /// <summary>
        /// Padding for public key encryption.
        /// </summary>
        public RsaEncryptionPadding Padding { get; }

        /// <summary>
        /// Certificates for the public key for asymmetric encryption
        /// </summary>
        public IEnumerable<X509CertificateSummary> X509Certificates { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="SMimeEncryption"/> class.
        /// </summary>
        /// <param name="recipient">The encrypted recipient.</param>
        /// <param name="encryptionAlgorithm">The symmetric algorithm used to encrypt the data.</param>
        /// <param name="padding">Padding for public key encryption.</param>
        /// <param name="x509Certificate">The certificate for asymmetric encryption</param>
        /// <param name="x509Certificates">The certificate-chain for asymmetric encryption</param>
        [JsonConstructor]
        [System.ComponentModel.Browsable(false)]
        public SMimeEncryption(EmailAddress recipient, EncryptionAlgorithm encryptionAlgorithm, RsaEncryptionPadding padding, X509Certificate2 x509Certificate, IEnumerable<X509CertificateSummary> x509Certificates) : base(null)
        {
            // Id reads Recipient.Address and the IRecipientEncryption view yields Recipient, so
            // null and EmailAddress.Empty are both rejected.
            if (recipient == null)
            {
                throw new ArgumentNullException(nameof(recipient));
            }

            if (recipient == EmailAddress.Empty)
            {
                throw new ArgumentException("recipient must not be EmailAddress.Empty", nameof(recipient));
            }

            EncryptionAlgorithm = encryptionAlgorithm;
            Padding = padding;
            // When both a single certificate and a list are given, the list assigned below
            // replaces the single one. With neither, X509Certificates stays null.
            if (x509Certificate != null)
            {
                X509Certificates = new List<X509CertificateSummary>() { (X509CertificateSummary)x509Certificate };
            }
            if (x509Certificates != null)
            {
                X509Certificates = x509Certificates.ToList();
            }
            Recipient = recipient;
        }

        /// <inheritdoc />
        public SMimeEncryption(EmailAddress recipient, EncryptionAlgorithm encryptionAlgorithm, RsaEncryptionPadding padding, IEnumerable<X509CertificateSummary> x509Certificates) : this(recipient, encryptionAlgorithm, padding, null, x509Certificates)
        { }

        /// <inheritdoc />
        protected override OperationType OperationType => OperationType.SMimeEncryption;

        /// <inheritdoc />
        public override string Id => GetType().FullName + "." + Recipient.Address;

        /// <summary>
        /// Always yields exactly one address, because the constructor rejects a null recipient.
        /// </summary>
        IEnumerable<EmailAddress> IRecipientEncryption.Recipients
        {
            get
            {
                if (Recipient != null)
                {
                    yield return Recipient;
                }
            }
        }
    }
}
