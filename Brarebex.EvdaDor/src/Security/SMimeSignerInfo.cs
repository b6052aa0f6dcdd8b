using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Brarebex.EvdaDor.MessageTracking;
using Brarebex.EvdaDor.Security.Cryptography;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.Security.Cryptography.Keys;

using Newtonsoft.Json;

using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;


namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Represents information about the signature of a S/MIME message.
    /// </summary>
    [Localizable(false)]
    public sealed class SMimeSignerInfo
    {
        /// <summary>
        /// Initializes a new <see cref="SMimeSignerInfo"/> instance.
        /// </summary>
        /// <param name="certificate">The certificate which signed this message if used with non encrypted signature.</param>
        /// <param name="signatureType">The type of the signature.</param>
        /// <param name="algorithm">The hash algorithm used to sign.</param>
        /// <param name="certificateStatus">The status of the certificate.</param>
        /// <exception cref="ArgumentNullException"><paramref name="certificate"/> is null</exception>
        /// <exception cref="ArgumentNullException"><paramref name="certificateStatus"/> is null</exception>
        public SMimeSignerInfo(X509Certificate2 certificate, SMimeSignatureType signatureType, MessageIntegrityCheckAlgorithm algorithm, IEnumerable<X509ChainStatusFlags> certificateStatus)
        {
            // Use this constructor for signatures whose signer certificate is known.
            // SubjectIdentifier stays null, and the tracking summary relies on that.
            this.Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
            this.MessageIntegrityCheckAlgorithm = algorithm;
            this.SignatureType = signatureType;
            // The status is copied into an array so that later changes to the caller's sequence
            // cannot alter this record.
            this.CertificateStatus = certificateStatus?.ToArray() ?? throw new ArgumentNullException(nameof(certificateStatus));
        }

        /// <summary>
        /// Initializes a new <see cref="SMimeSignerInfo"/> instance.
        /// </summary>
        /// <param name="subjectIdentifier">The subject identifier of the signature if used with encrypted signature.</param>
        /// <param name="signatureType">The type of the signature.</param>
        /// <param name="algorithm">The hash algorithm used to sign.</param>
        /// <param name="certificateStatus">The status of the certificate.</param>
        /// <exception cref="ArgumentNullException"><paramref name="subjectIdentifier"/> is null</exception>
        /// <exception cref="ArgumentNullException"><paramref name="certificateStatus"/> is null</exception>
        public SMimeSignerInfo(SubjectIdentifier subjectIdentifier, SMimeSignatureType signatureType, MessageIntegrityCheckAlgorithm algorithm, IEnumerable<X509ChainStatusFlags> certificateStatus)
        {
            // Use this constructor when only the identifier is known. Certificate stays null,
            // which makes ToMessageTrackSummary report the identifier and no addresses.
            SubjectIdentifier = subjectIdentifier ?? throw new ArgumentNullException(nameof(subjectIdentifier));
            MessageIntegrityCheckAlgorithm = algorithm;
            SignatureType = signatureType;
            CertificateStatus = certificateStatus?.ToArray() ?? throw new ArgumentNullException(nameof(certificateStatus));
        }




        /// <summary>
        /// Initializes a new <see cref="SMimeSignerInfo"/> instance
        /// </summary>
        /// <param name="certificate">The certificate which signed this message if used with non encrypted signature.</param>
        /// <param name="encryptionCertificate">The encryption certificate which was used to encrypted the message.</param>
        /// <param name="signatureType">The type of the signature.</param>
        /// <param name="signingTime">The time the signature was created by the signer.</param>
        /// <param name="messageIntegrityCheckAlgorithm">The hash algorithm used to sign.</param>
        /// <param name="certificateStatus">The status of the certificate.</param>
        /// <param name="subjectIdentifier">The subject identifier of the signature if used with encrypted signature.</param>
        [JsonConstructor]
        [Browsable(false)]
        public SMimeSignerInfo(X509Certificate2 certificate, X509Certificate2 encryptionCertificate, SMimeSignatureType signatureType, DateTime signingTime, MessageIntegrityCheckAlgorithm messageIntegrityCheckAlgorithm, X509ChainStatusFlags[] certificateStatus, SubjectIdentifier subjectIdentifier)
        {
            // The JSON constructor performs no null checks, so deserialized instances can have a
            // null Certificate, a null SubjectIdentifier, or a null status.
            Certificate = certificate;
            EncryptionCertificate = encryptionCertificate;
            SignatureType = signatureType;
            SigningTime = signingTime;
            MessageIntegrityCheckAlgorithm = messageIntegrityCheckAlgorithm;
            CertificateStatus = certificateStatus;
            SubjectIdentifier = subjectIdentifier;
        }

        

        /// <summary>
        /// Gets or sets the certificate which signed this message if used with non encrypted signature.
        /// </summary>
        public X509Certificate2 Certificate { get; }



        /// <summary>
        /// Gets or sets the encryption certificate which was used to encrypted the message.
        /// </summary>
        public X509Certificate2 EncryptionCertificate { get; set; }

        /// <summary>
        /// Gets or sets the type of the signature.
        /// </summary>
        public SMimeSignatureType SignatureType { get; set; }

        /// <summary>
        /// Gets or sets the time the signature was created by the signer.
        /// </summary>
        public DateTime SigningTime { get; set; }

        /// <summary>
        /// Gets the hash algorithm used to sign.
        /// </summary>
        public MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm { get; }



        /// <summary>
        /// Gets the status of the certificate.
        /// </summary>
        public X509ChainStatusFlags[] CertificateStatus { get; }

        /// <summary>
        /// Gets the subject identifier of the signature if used with encrypted signature.
        /// </summary>
        public SubjectIdentifier SubjectIdentifier { get; }

        /// <summary>
        /// All available message integrity check algorithms, supported by the client, which was used to send this message.
        /// </summary>
        public IEnumerable<MessageIntegrityCheckAlgorithm> SupportedMessageIntegrityCheckAlgorithms { get; set; } = new List<MessageIntegrityCheckAlgorithm>();

        /// <summary>
        /// All available encryption algorithms, supported by the client, which was used to send this message.
        /// </summary>
        public IEnumerable<EncryptionAlgorithm> SupportedEncryptionAlgorithms { get; set; } = new List<EncryptionAlgorithm>();

        /// <summary>
        /// Converts this into the status for the message tracking.
        /// </summary>
        /// <returns>The converted signature.</returns>
        public SMimeMessageTrackSignerInfo ToMessageTrackSummary()
        {
            // The cast is applied even when Certificate is null, so the X509CertificateSummary
            // conversion must tolerate null input.
            SMimeMessageTrackSignerInfo result = new SMimeMessageTrackSignerInfo(
                (X509CertificateSummary)Certificate,
                SignatureType,
                SigningTime,
                MessageIntegrityCheckAlgorithm,
                CertificateStatus,
                Certificate is null ? SubjectIdentifier : null,
                Certificate is null
                ? Enumerable.Empty<Brarebex.Net.EmailAddress>()
                : Certificate.GetAssociatedEmailAddresses());

            return result;
        }
    }
}
