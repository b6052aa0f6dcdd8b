/*
 * Represents a runtime content filter action for the SMTP path. It adds the SMTP action type and a
 * password-required flag to the shared base settings. Copying, equality, text output and license
 * trimming all build on the base class.
 */
using System;

namespace Brarebex.EvdaDor.MailValidation
{
    public sealed class SmtpContentFilterAction : ContentFilterAction
    {
        /// <summary>
        /// Builds a new instance on every read, so callers can change the returned object without
        /// affecting later reads.
        /// </summary>
        public static SmtpContentFilterAction None => new SmtpContentFilterAction
        {
            ActionType = ServiceConfiguration.SmtpContentFilterActionType.None
        };

        public ServiceConfiguration.SmtpContentFilterActionType ActionType { get; set; }

        public bool IsAttachmentPasswordRequired { get; set; }

        public SmtpContentFilterAction()
        {
        }

        public SmtpContentFilterAction(SmtpContentFilterAction source) : base(source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            ActionType                          = source.ActionType;
            IsAttachmentPasswordRequired     = source.IsAttachmentPasswordRequired;
        }

        /// <summary>
        /// Equal only when the base settings match, other is also an SMTP action, and both
        /// SMTP-specific properties agree. A web-portal action with identical base settings is not
        /// equal.
        /// </summary>
        public override bool Equals(ContentFilterAction other)
        {
            if (!base.Equals(other))
            {
                return false;
            }

            SmtpContentFilterAction otherAction = other as SmtpContentFilterAction;

            if (otherAction == null)
            {
                return false;
            }

            return
                (ActionType == otherAction.ActionType) &&
                (IsAttachmentPasswordRequired == otherAction.IsAttachmentPasswordRequired);
        }

        public override string ToString()
        {
            return "Name: " + Name + ", " + 
                $"{nameof(ActionType)}: {ActionType}, " +
                $"{nameof(KeepAttachmentOnWebPortal)}: {KeepAttachmentOnWebPortal}, " +
                $"{nameof(RemoveActiveContentFromPdf)}: {RemoveActiveContentFromPdf}, " +
                $"{nameof(ConvertWordDocumentToPdf)}: {ConvertWordDocumentToPdf}, " +
                $"{nameof(ConvertExcelDocumentToPdf)}: {ConvertExcelDocumentToPdf}, " +
                $"{nameof(OriginalDocumentRetention)}: {OriginalDocumentRetention}, " +
                $"{nameof(RequireAdministrativeApproval)}: {RequireAdministrativeApproval}, " +
                $"{nameof(SendAdministrativeNotification)}: {SendAdministrativeNotification}, " +
                $"{nameof(AutoApproveThreshold)}: {AutoApproveThreshold}, " +
                $"{nameof(AnalyzeInSandbox)}: {AnalyzeInSandbox}, " +
                $"{nameof(SandboxMaliciousAttachmentAction)}: {SandboxMaliciousAttachmentAction}, " +
                $"{nameof(UploadToSandbox)}: {UploadToSandbox}, " +
                $"{nameof(AddInformationalPrefacePage)}: {AddInformationalPrefacePage}, " +
                $"{nameof(IsAttachmentPasswordRequired)}: {IsAttachmentPasswordRequired}";
        }

        /// <summary>
        /// After the base restrictions run, web-portal retention stays on only if it was already on
        /// and the tenant's license allows large files. The &amp;&amp; short-circuit skips the
        /// tenant service call when the flag is already false, and this step can only turn the flag
        /// off, never on.
        /// </summary>
        public override void ApplyLicenseRestrictions(int tenantId, ITenantService tenantService)
        {
            base.ApplyLicenseRestrictions(tenantId, tenantService);

            KeepAttachmentOnWebPortal = KeepAttachmentOnWebPortal && tenantService.IsLargeFilesAvailable(tenantId);
        }
    }
}
