/*
 * Converts implicitly between this SMTP configuration object and SmtpContentFilterAction, so
 * either can be assigned where the other is expected.
 */
namespace Brarebex.EvdaDor.MailValidation
{
    public sealed class SmtpContentFilterActionConfiguration : ContentFilterActionConfiguration
    {
        public ServiceConfiguration.SmtpContentFilterActionType ActionType { get; set; }

        /// <summary>
        /// Copies nine properties into a new action; every other action property keeps the value a
        /// new SmtpContentFilterAction starts with. A round trip through both operators therefore
        /// carries only these nine. A null input throws NullReferenceException when its first
        /// property is read.
        /// </summary>
        public static implicit operator SmtpContentFilterAction(SmtpContentFilterActionConfiguration input)
        {
            return new SmtpContentFilterAction
            {
                Name                           = input.Name,
                ActionType                     = input.ActionType,
                RemoveActiveContentFromPdf     = input.RemoveActiveContentFromPdf,
                ConvertWordDocumentToPdf       = input.ConvertWordDocumentToPdf,
                ConvertExcelDocumentToPdf      = input.ConvertExcelDocumentToPdf,
                OriginalDocumentRetention      = input.OriginalDocumentRetention,
                RequireAdministrativeApproval  = input.RequireAdministrativeApproval,
                AutoApproveThreshold           = input.AutoApproveThreshold,
                SendAdministrativeNotification = input.SendAdministrativeNotification
            };
        }

        /// <summary>
        /// Reverses the operator above with the same nine properties, and likewise needs a non-null
        /// input.
        /// </summary>
        public static implicit operator SmtpContentFilterActionConfiguration(SmtpContentFilterAction input)
        {
            return new SmtpContentFilterActionConfiguration
            {
                Name                           = input.Name,
                ActionType                     = input.ActionType,
                RemoveActiveContentFromPdf     = input.RemoveActiveContentFromPdf,
                ConvertWordDocumentToPdf       = input.ConvertWordDocumentToPdf,
                ConvertExcelDocumentToPdf      = input.ConvertExcelDocumentToPdf,
                OriginalDocumentRetention      = input.OriginalDocumentRetention,
                RequireAdministrativeApproval  = input.RequireAdministrativeApproval,
                AutoApproveThreshold           = input.AutoApproveThreshold,
                SendAdministrativeNotification = input.SendAdministrativeNotification
            };
        }
    }
}
