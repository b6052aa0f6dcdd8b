/*
 * Names the kinds of activity record; a record reports its kind through the OperationType property
 * of ExtendableValidationEntry. The members take implicit values counted from zero in declaration
 * order, so inserting or reordering one renumbers every later member.
 */
namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The kind of an activity record; one member per record type.
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// This member is 0, and WaitingForEncryptionKey is 27.
        /// </summary>
        AppliedDisclaimer,
        ArcSealEntry,
        ArcVerificationEntry,
        As2Info,
        AttachmentManagement,
        ConnectionValidation,
        ConvertMailToPdfDocument,
        CsaWhitelist,
        CyrenIpReputationFilterEntry,
        DmarcValidationEntry,
        GreylistingActionEntry,
        HeaderFromExternalValidationEntry,
        Heimdall,
        MailFromHeaderFromAlignmentValidation,
        MaximumMailSizeExceeded,
        NoEncryptionPerformed,
        NoSigningPerformed,
        PdfEncryption,
        PgpEncryption,
        PgpSignatureSigning,
        PgpSignatureVerification,
        SMimeDecryption,
        SMimeEncryption,
        SMimeSignatureVerification,
        SenderNotAllowedEntry,
        SenderRecipientValidationEntry,
        SmsNotification,
        WaitingForEncryptionKey,
    }
}
