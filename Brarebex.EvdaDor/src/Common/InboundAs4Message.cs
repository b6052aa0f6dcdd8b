using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Net.Security;
using Brarebex.EvdaDor.Security.X509Certificates;

namespace Brarebex.EvdaDor.Common
{
    /// <summary>
    /// An AS4 message the gateway received, with what its signature, encryption and connection showed.
    /// </summary>
    public class InboundAs4Message
    {
        public string MessageId { get; init; }

        public string ResponseMessageId { get; init; }

        public DateTimeOffset? MessageTimeStamp { get; init; }

        public DateTimeOffset? ReceiptTimeStamp { get; init; }

        /// <summary>
        /// The error the message was answered with; null when it was accepted.
        /// </summary>
        public InboundMessageError Error { get; init; }

        public ConnectionInformation ConnectionInformation { get; init; }

        /// <summary>
        /// The market partner IDs of sender and recipient, and the business process.
        /// </summary>
        public string SenderMpId { get; init; }

        public string RecipientMpId { get; init; }

        public string Process { get; init; }

        public byte[] Signature { get; init; }

        public bool SignedWithCompliantAlgorithm { get; init; }

        public string SignatureAlgorithmIdentifier { get; init; }

        public string SignatureAlgorithm { get; init; }

        public X509CertificateKeyType SignatureKeyType { get; init; }

        public string SignatureCurveName { get; init; }

        public int SignatureKeyLength { get; init; }

        public IReadOnlyList<CertificateDetails> SignatureCertificateChain { get; init; } = Array.Empty<CertificateDetails>();

        public IReadOnlyCollection<CertificateError> SignatureCertificateError { get; init; } = Array.Empty<CertificateError>();

        public bool EncryptedWithCompliantAlgorithm { get; init; }

        public string EncryptionCertificateSubjectKeyIdentifier { get; init; }

        public string EncryptionKeyAgreementAlgorithmIdentifier { get; init; }

        public string EncryptionKeyAgreementAlgorithm { get; init; }

        public X509CertificateKeyType EncryptionKeyType { get; init; }

        public string EncryptionCurveName { get; init; }

        public int EncryptionKeyLength { get; init; }
    }
}
