using System;
using System.Collections.Generic;
using System.Linq;
using Brarebex.Net;
using Brarebex.EvdaDor.Security;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.Security.Cryptography.Keys;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Tracking summary of one S/MIME signer. Certificate may be null, and SMimeSignatureValidation
    /// skips such signers when it collects authenticated domains and builds its Id.
    /// </summary>
    public class SMimeMessageTrackSignerInfo
    {
        /// <summary>
        /// Gets the signing certificate
        /// </summary>
        public X509CertificateSummary Certificate { get; }

        /// <summary>
        /// Gets the signature type.
        /// </summary>
        public SMimeSignatureType SignatureType { get; }

        /// <summary>
        /// Gets the signing time.
        /// </summary>
        public DateTime SigningTime { get; }

        /// <summary>
        /// Gets the hash algorithm
        /// </summary>
        public MessageIntegrityCheckAlgorithm MessageIntegrityCheckAlgorithm { get; }

        /// <summary>
        /// The status of the signer certificate.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509ChainStatusFlags[] CertificateStatus { get; }

        /// <summary>
        /// The idenfifier to identify the signer
        /// </summary>
        public SubjectIdentifier SubjectIdentifier { get; }

        /// <summary>
        /// The email addresses found in the certificate
        /// </summary>
        public IReadOnlyCollection<EmailAddress> EmailAddresses { get; }

        [JsonConstructor]
        public SMimeMessageTrackSignerInfo(X509CertificateSummary certificate, SMimeSignatureType signatureType, DateTime signingTime, MessageIntegrityCheckAlgorithm messageIntegrityCheckAlgorithm, System.Security.Cryptography.X509Certificates.X509ChainStatusFlags[] certificateStatus, SubjectIdentifier subjectIdentifier, IEnumerable<EmailAddress> emailAddresses)
        {
            // Email addresses are required but may be empty. They are copied into a list, so the
            // record does not depend on the caller's sequence.
            if (emailAddresses == null) throw new ArgumentNullException(nameof(emailAddresses));

            SignatureType = signatureType;
            SigningTime = signingTime;
            MessageIntegrityCheckAlgorithm = messageIntegrityCheckAlgorithm;
            CertificateStatus = certificateStatus;
            SubjectIdentifier = subjectIdentifier;
            EmailAddresses = emailAddresses.ToList();
            Certificate = certificate;
        }
    }
}
