/*
 * Assembles one tracking record for an inbound AS4 message and one of its attachments, bringing
 * message identifiers and timestamps, document metadata, the raw signature and signature,
 * encryption and TLS compliance data together in one object. The JSON constructor restores a
 * stored record from its document details alone, while the other constructor copies every part
 * from a live message and attachment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brarebex.EvdaDor.Common;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.EdiAtEnergy.MessageTrack
{
    /// <summary>
    /// Identifiers and timestamps of the message; init-only, so they are fixed once the object
    /// initializer finishes, and either timestamp may be absent.
    /// </summary>
    public class EdiAtEnergyMessageDetails
    {
        public string MessageId { get; init; }

        public string ResponseMessageId { get; init; }

        public DateTimeOffset? MessageTimeStamp { get; init; }

        public DateTimeOffset? ReceiptTimeStamp { get; init; }
    }

    public class EdiAtEnergyMessageTrackInfo
    {
        /// <summary>
        /// Starts as an empty array, so a record restored without this value still holds a
        /// collection rather than null.
        /// </summary>
        public IReadOnlyCollection<CertificateError> TlsCertificateError { get; set; } = Array.Empty<CertificateError>();

        public InboundMessageError InboundError { get; set; }

        public EdiAtEnergyMessageDetails Details { get; set; }

        public EdiAtEnergyDocumentDetails DocumentDetails { get; set; }

        public EdiAtEnergySignatureComplianceInformation SignatureComplianceInformation { get; set; }

        public EdiAtEnergyEncryptionComplianceInformation EncryptionComplianceInformation { get; set; }

        public EdiAtEnergyTlsComplianceInformation TlsComplianceInformation { get; set; }

        public byte[] Signature { get; set; }

        /// <summary>
        /// Newtonsoft.Json builds records through this constructor and then fills the remaining
        /// public properties through their setters; missing document details are rejected with
        /// ArgumentNullException.
        /// </summary>
        [JsonConstructor]
        public EdiAtEnergyMessageTrackInfo(EdiAtEnergyDocumentDetails documentDetails)
        {
            DocumentDetails = documentDetails ?? throw new ArgumentNullException(nameof(documentDetails));
        }

        /// <summary>
        /// The as4ReceiveConnector flag is stored as WasDeliveredViaAs4 in the document details.
        /// </summary>
        public EdiAtEnergyMessageTrackInfo(InboundAs4Message message, As4Attachment attachment, bool as4ReceiveConnector)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (attachment == null) throw new ArgumentNullException(nameof(attachment));

            InboundError = message.Error;
            // ConnectionInformation is read without a null check, so the message must carry it.
            TlsCertificateError = message.ConnectionInformation.TlsCertificateError;

            Details = new EdiAtEnergyMessageDetails
            {
                MessageId = message.MessageId,
                ResponseMessageId = message.ResponseMessageId,
                MessageTimeStamp = message.MessageTimeStamp,
                ReceiptTimeStamp = message.ReceiptTimeStamp,
            };

            // Sender, recipient and process come from the message, the other fields from the
            // attachment; DocumentSize is the length of the attachment content.
            DocumentDetails = new EdiAtEnergyDocumentDetails
            {
                DocumentType = attachment.DocumentType,
                DocumentNumber = attachment.DocumentNumber,
                DocumentDate = attachment.DocumentDate,
                SenderMpId = message.SenderMpId,
                RecipientMpId = message.RecipientMpId,
                Process = message.Process,
                DocumentSize = attachment.Content.Length,
                DocumentHash = attachment.Sha256Hash,
                WasDeliveredViaAs4 = as4ReceiveConnector,
            };

            Signature = message.Signature;

            SignatureComplianceInformation = new EdiAtEnergySignatureComplianceInformation(
                message.SignedWithCompliantAlgorithm,
                attachment.SignatureHashAlgorithmIdentifier,
                attachment.SignatureHashAlgorithm,
                message.SignatureAlgorithmIdentifier,
                message.SignatureAlgorithm,
                message.SignatureKeyType,
                message.SignatureCurveName,
                message.SignatureKeyLength,
                message.SignatureCertificateChain,
                message.SignatureCertificateError);

            // The attachment's symmetric algorithm is nested under its document number, beside the
            // message-level key agreement data.
            EncryptionComplianceInformation = new EdiAtEnergyEncryptionComplianceInformation(
                message.EncryptedWithCompliantAlgorithm,
                null,
                message.EncryptionCertificateSubjectKeyIdentifier,
                message.EncryptionKeyAgreementAlgorithmIdentifier,
                message.EncryptionKeyAgreementAlgorithm,
                message.EncryptionKeyType,
                message.EncryptionCurveName,
                message.EncryptionKeyLength,
                new EdiAtEnergyAttachmentEncryptionComplianceInformation(
                    attachment.DocumentNumber,
                    attachment.SymmetricEncryptionAlgorithmIdentifier,
                    attachment.SymmetricEncryptionAlgorithm
                )
            );

            // Only the first certificate of the TLS chain is kept; First throws
            // InvalidOperationException when the chain is empty.
            TlsComplianceInformation = new EdiAtEnergyTlsComplianceInformation(message.ConnectionInformation.TlsCertificateChain.First());
        }
    }
}
