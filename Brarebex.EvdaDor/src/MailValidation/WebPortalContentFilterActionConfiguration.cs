/*
 * Maps the web portal content filter action between its configuration form and its runtime form
 * through two implicit conversions. Both conversions copy the same nine properties by name. Only
 * ActionType is declared here; the other properties come from the base configuration type. A
 * property added to either side keeps its value across a round trip only if it is added to both
 * conversions.
 */
namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    ///     Specifies the web portal content filter action.
    /// </summary>
    public sealed class WebPortalContentFilterActionConfiguration : ContentFilterActionConfiguration
    {
        /// <summary>
        ///     The type of the action. Can be <see cref="ServiceConfiguration.WebPortalContentFilterActionType.Disabled" />
        ///     (disabled), <see cref="ServiceConfiguration.WebPortalContentFilterActionType.Bounce" />
        ///     (bounce) or <see cref="ServiceConfiguration.WebPortalContentFilterActionType.GenerateDownloadLink" />
        ///     (generate download link). Defaults to
        ///     <see cref="ServiceConfiguration.WebPortalContentFilterActionType.Bounce">
        ///         Bounce
        ///     </see>
        ///     .
        /// </summary>
        public Brarebex.EvdaDor.ServiceConfiguration.WebPortalContentFilterActionType ActionType { get; set; }

        /// <summary>
        /// Builds a new action object from the configuration. The input is read without a null
        /// check, so converting null throws a NullReferenceException.
        /// </summary>
        public static implicit operator WebPortalContentFilterAction(WebPortalContentFilterActionConfiguration input)
        {
            return new WebPortalContentFilterAction
            {
                Name = input.Name,
                ActionType = input.ActionType,
                RemoveActiveContentFromPdf = input.RemoveActiveContentFromPdf,
                ConvertWordDocumentToPdf = input.ConvertWordDocumentToPdf,
                ConvertExcelDocumentToPdf = input.ConvertExcelDocumentToPdf,
                OriginalDocumentRetention = input.OriginalDocumentRetention,
                RequireAdministrativeApproval = input.RequireAdministrativeApproval,
                AutoApproveThreshold = input.AutoApproveThreshold,
                SendAdministrativeNotification = input.SendAdministrativeNotification
            };
        }

        /// <summary>
        /// Builds a new configuration from the action, the reverse of the conversion above. The
        /// same null rule applies, and each value is assigned as is.
        /// </summary>
        public static implicit operator WebPortalContentFilterActionConfiguration(WebPortalContentFilterAction input)
        {
            return new WebPortalContentFilterActionConfiguration
            {
                Name = input.Name,
                ActionType = input.ActionType,
                RemoveActiveContentFromPdf = input.RemoveActiveContentFromPdf,
                ConvertWordDocumentToPdf = input.ConvertWordDocumentToPdf,
                ConvertExcelDocumentToPdf = input.ConvertExcelDocumentToPdf,
                OriginalDocumentRetention = input.OriginalDocumentRetention,
                RequireAdministrativeApproval = input.RequireAdministrativeApproval,
                AutoApproveThreshold = input.AutoApproveThreshold,
                SendAdministrativeNotification = input.SendAdministrativeNotification
            };
        }
    }
}
