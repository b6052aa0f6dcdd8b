using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.Security.Cryptography.Keys;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Security.KeyManagement;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Decryption operation for S/MIME
    /// </summary>
    public sealed class SMimeDecryption : Decryption
    {
        /// <summary>
        /// Never null: it starts as an empty list and the setter replaces it with a copy, so Id can
        /// always enumerate it.
        /// </summary>
        private IList<RecipientInfo> _RecipientInfos = new List<RecipientInfo>();

        /// <summary>
        /// Padding for private key decryption.
        /// </summary>
        public RSAEncryptionPaddingMode? Padding { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="SMimeDecryption"/> class.
        /// </summary>
        /// <param name="decryptionCertificate">Certificate that was used to decrypt the mail.</param>
        /// <param name="decryptionStatus">Status of the decryption attempt.</param>
        /// <param name="encryptionAlgorithm">Symmetric algorithm used for the <see cref="SMimeDecryption"/> of the message.</param>
        /// <param name="padding">Padding for private key decryption.</param>
        /// <param name="errorStackTrace">Stack trace of the underlying exception.</param>
        /// <param name="errorType">Type of the underlying exception.</param>
        /// <param name="error">Error that occurred during decryption. <c>null</c> in case of success.</param>
        [JsonConstructor]
        [System.ComponentModel.Browsable(false)]
        public SMimeDecryption(X509CertificateSummary decryptionCertificate, DecryptionStatus decryptionStatus, EncryptionAlgorithm encryptionAlgorithm, string errorStackTrace, string errorType, RSAEncryptionPaddingMode? padding = RSAEncryptionPaddingMode.Pkcs1, string error = null) : base(error)
        {
            // Restores every property as stored, so a failed decryption keeps its status, error
            // text and exception details.
            DecryptionCertificate = decryptionCertificate;
            DecryptionStatus = decryptionStatus;
            EncryptionAlgorithm = encryptionAlgorithm;
            Padding = padding;
            ErrorStackTrace = errorStackTrace;
            ErrorType = errorType;
        }
        /// <summary>
        /// Creates a new instance of the <see cref="SMimeDecryption"/> class.
        /// </summary>
        /// <param name="decryptionCertificate">Certificate that was used to decrypt the mail.</param>
        /// <param name="encryptionAlgorithm">Symmetric algorithm used for the <see cref="SMimeDecryption"/> of the message.</param>
        /// <param name="padding">Padding for private key decryption.</param>
        public SMimeDecryption(X509CertificateSummary decryptionCertificate, EncryptionAlgorithm encryptionAlgorithm, RSAEncryptionPaddingMode? padding = RSAEncryptionPaddingMode.Pkcs1) : base(null)
        {
            DecryptionCertificate = decryptionCertificate;
            Padding = padding;
            EncryptionAlgorithm = encryptionAlgorithm;
            // This constructor always records a successful decryption, and the base error is null.
            DecryptionStatus = DecryptionStatus.Success;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SMimeDecryption"/> class.
        /// </summary>
        /// <param name="exception">The exception that occurred while decrypting.</param>
        /// <param name="decryptionStatus">Status of the decryption attempt.</param>
        public SMimeDecryption(Exception exception, DecryptionStatus decryptionStatus) : base(GetExceptionMessage(exception))
        {
            // The exception's message went to the base class through GetExceptionMessage.
            // DecryptionCertificate and Padding stay null, and EncryptionAlgorithm keeps its
            // default value.
            ErrorStackTrace = exception.StackTrace;
            ErrorType = exception.GetType().FullName;
            DecryptionStatus = decryptionStatus;
        }

        /// <summary>
        /// Unlike the constructors that take a padding parameter, this one leaves Padding null.
        /// </summary>
        public SMimeDecryption(X509CertificateSummary decryptionCertificate, DecryptionStatus status, EncryptionAlgorithm encryptionAlgorithm, string error) : base(error)
        {
            DecryptionCertificate = decryptionCertificate;
            DecryptionStatus = status;
            EncryptionAlgorithm = encryptionAlgorithm;
        }

        /// <inheritdoc />
        public override string Id => GetType().FullName + "." + RecipientInfos.Select(i => i.Id).Join(":");

        /// <inheritdoc />
        public override string ErrorStackTrace { get; }

        /// <inheritdoc />
        public override string ErrorType { get; }

        /// <inheritdoc />
        public override KeyType KeyType => KeyType.X509Certificate;

        /// <summary>
        /// The certificate that was used to decrypt the mail.
        /// </summary>
        public X509CertificateSummary DecryptionCertificate { get; }

        /// <inheritdoc />
        public override DecryptionStatus DecryptionStatus { get; }

        /// <inheritdoc />
        public override EncryptionAlgorithm EncryptionAlgorithm { get; }

        /// <summary>
        /// The KeyLength that is associated with the encryption algorithm.
        /// </summary>
        public int KeyLength
        {
            get
            {
                // Key length in bits of the symmetric algorithm. For example, Aes192 gives 192 and
                // TripleDes gives 168, which is three 56-bit keys. Any algorithm not listed,
                // including an unset value, gives 0.
                switch (EncryptionAlgorithm)
                {
                    case EncryptionAlgorithm.RC2_40:
                        return 40;
                    case EncryptionAlgorithm.RC2:
                        return 64;
                    case EncryptionAlgorithm.Des:
                        return 56;
                    case EncryptionAlgorithm.Rsa:
                        return 128;
                    case EncryptionAlgorithm.TripleDes:
                        return 168;
                    case EncryptionAlgorithm.Aes128:
                        return 128;
                    case EncryptionAlgorithm.Aes192:
                        return 192;
                    case EncryptionAlgorithm.Aes256:
                        return 256;
                    case EncryptionAlgorithm.EcDhSha256Kek128:
                        return 128;
                    case EncryptionAlgorithm.EcDhSha256Kek256:
                        return 256;
                    default:
                        return 0;
                }
            }
        }

        /// <inheritdoc />
        protected override OperationType OperationType => OperationType.SMimeDecryption;

        /// <summary>
        /// The recipients of the encrypted SMime data and their respective certificates that directly encrypted the data.
        /// </summary>
        public IList<RecipientInfo> RecipientInfos
        {
            get
            {
                // Returns the live list, so items that callers add also show up in Id.
                return _RecipientInfos;
            }
            set
            {
                // Copies the given items, so later changes to the caller's collection do not
                // affect this record. A null value throws ArgumentNullException.
                _RecipientInfos = new List<RecipientInfo>(value);
            }
        }

        /// <summary>
        /// Runs inside the base constructor call, before the body. A null exception therefore fails
        /// here with ArgumentNullException rather than with a NullReferenceException on Message.
        /// </summary>
        private static string GetExceptionMessage(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            return exception.Message;
        }
    }
}
