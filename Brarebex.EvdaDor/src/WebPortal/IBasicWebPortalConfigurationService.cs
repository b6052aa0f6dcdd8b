/*
 * Per-tenant web portal URLs and domain lookups, plus global feature flags, default file lifetime,
 * password strength and a shared secret.
 */
using System;

namespace Brarebex.EvdaDor.WebPortal
{
    public interface IBasicWebPortalConfigurationService
    {
        /// <summary>
        /// Internal and external URLs are resolved separately for each tenant id.
        /// </summary>
        Uri GetInternalServerUrl(int tenantId);

        Uri GetExternalServerUrl(int tenantId);

        WebPortalUploadUrl UploadUrlType { get; }

        bool IsPdfReplyEnabled { get; }

        bool IsLargeFileTransferEnabled { get; }

        bool IsSecureReplyForLargeFileTransferAvailable { get; }

        bool IsPasswordManagementEnabled { get; }

        bool AvoidAttachmentsInPdfMail { get; }

        TimeSpan DefaultFileLifeTime { get; }

        string SharedSecret { get; }

        bool UseCyrenAntivirus { get; }

        PdfMailPasswordStrength PasswordStrength { get; }

        bool StoreEncryptionKeysForQuarantinedFiles { get; }

        bool AreMailsWithoutInvitationEnabled { get; }

        Uri GetUploadUrl(int tenantId);

        /// <summary>
        /// Returns a nullable tenant id, so callers must handle null.
        /// </summary>
        int? GetTenantForWebPortalDomain(string domain);

        bool IsWebPortalDomain(string domain, int tenantId);
    }
}
