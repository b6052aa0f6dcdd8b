namespace Brarebex.EvdaDor.Text
{
    /// <summary>
    /// Enum for all template names used for the emails notifying senders about encryption status or encrypted mails
    /// </summary>
    public enum TemplateName
    {
        /// <summary>
        /// Members are implicitly numbered; add new ones at the end, since inserting one shifts
        /// every later value.
        /// </summary>
        None = 0,
        ApplySymmetricEncryptionPasswordNotice,
        AttachmentManagerNotificationForBlockedAttachmentsModel,
        /// <summary>
        /// The administrative message that's sent when a message with attachments is intercepted.
        /// </summary>
        AttachmentQuarantine, // Not used anymore
        /// <summary>
        /// The administrative message that's sent when a message with attachments is intercepted.
        /// </summary>
        AttachmentQuarantineApproval,
        /// <summary>
        /// Members marked as no longer used stay in place so the values after them do not shift.
        /// </summary>
        AutomaticUserImportReport,
        ConvertMailContentToPdfAttachmentActionTeaser,
        ConvertOfficeDocumentToPdfPreface,
        CpuStressLevel,
        DatabaseFillGrade,
        /// <summary>
        /// Kept to preserve the numbering of later members.
        /// </summary>
        DeMailConnectorIssueEscalationMail, // Not used anymore
        EdiAtEnergyMarketPartnerConfirmation,
        EdiAtEnergyMarketPartnerRequest,
        EmailHintsHtml,
        EmailHintsPlainText,
        /// <summary>
        /// Kept to preserve the numbering of later members.
        /// </summary>
        EncryptedMailNotificationTemplate, // Not used anymore
        EncryptionDelayedNotificationForSender,
        EncryptionFailureNotificationForSender,
        EncryptionSucceededNotificationForSender,
        FlowGuardNewBlockedUsers,
        HddStressLevel,
        LargeFileApprovalRequest,
        LargeFileDownloadNotification,
        LicenseAlert,
        LoggingDisabledHddStressLevel,
        MailDeliveryErrorAdministrativeNotification,
        MailOnHoldError,
        MailOnHoldExpired,
        MailValidationError,
        /// <summary>
        /// The template used for notifying the user that a visited url was identified as malicious by URL Safeguard.
        /// </summary>
        MaliciousUrlVisited, // Not used anymore
        /// <summary>
        /// The template used for notifying the user and administrator about a malware scan error.
        /// </summary>
        MalwareScanError,
        ManagedCertificateValidationExpiringReport,
        NonProtectionTenantMailDeliverySuspension,
        OpenKeysPublishCertificateError,
        /// <summary>
        /// The template used for NDRs when a mail is rejected because of policy reasons.
        /// </summary>
        PolicyFailureNonDeliveryMessage,
        /// <summary>
        /// Kept to preserve the numbering of later members.
        /// </summary>
        QualifiedSignatureIssueEscalationMail, // Not used anymore
        /// <summary>
        /// The template used for notifying a recipient that a received mail was found to violate a file attachment policy.
        /// </summary>
        RetrospectiveThreatClassificationWarning,
        /// <summary>
        /// The template used for notifying a recipient that a received mail was found to violate a file attachment policy.
        /// </summary>
        RetrospectiveThreatClassificationWarningManualRecall, // Not used anymore
        /// <summary>
        /// Used when retrospective checks exceed their processing limit.
        /// </summary>
        RetrospectiveThreatClassificationWarningProcessingLimitExceeded,
        SymmetricPasswordUpdateNotification,
        WordFilterMatchNotification
    }
}
