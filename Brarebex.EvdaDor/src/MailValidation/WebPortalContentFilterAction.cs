/*
 * Extends a content-filter action with a web-portal action type, and carries that one added
 * setting through the copy constructor, equality and the text form so it counts like the inherited
 * settings.
 */
using System;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Content-filter action for mails sent through the web portal.
    /// </summary>
    public sealed class WebPortalContentFilterAction : ContentFilterAction
    {
        public ServiceConfiguration.WebPortalContentFilterActionType ActionType { get; set; }

        public WebPortalContentFilterAction()
        {
        }

        /// <summary>
        /// The source goes to the base copy constructor first; only the one added property is
        /// copied here.
        /// </summary>
        public WebPortalContentFilterAction(WebPortalContentFilterAction source) : base(source)
        {
            ActionType = source.ActionType;
        }

        public override bool Equals(ContentFilterAction other)
        {
            // A plain ContentFilterAction or another subclass never equals this one, even with
            // matching inherited settings, because the type test must pass and the action types
            // must agree as well.
            return base.Equals(other) && other is WebPortalContentFilterAction otherAction && ActionType == otherAction.ActionType;
        }

        public override string ToString()
        {
            // ActionType is listed right after Name, ahead of the inherited conversion and
            // approval settings.
            return "Name: " + Name + ", " +
                $"{nameof(ActionType)}: {ActionType}, " +
                $"{nameof(RemoveActiveContentFromPdf)}: {RemoveActiveContentFromPdf}, " +
                $"{nameof(ConvertWordDocumentToPdf)}: {ConvertWordDocumentToPdf}, " +
                $"{nameof(ConvertExcelDocumentToPdf)}: {ConvertExcelDocumentToPdf}, " +
                $"{nameof(ConvertPowerPointDocumentToPdf)}: {ConvertPowerPointDocumentToPdf}, " +
                $"{nameof(OriginalDocumentRetention)}: {OriginalDocumentRetention}, " +
                $"{nameof(RequireAdministrativeApproval)}: {RequireAdministrativeApproval}, " +
                $"{nameof(SendAdministrativeNotification)}: {SendAdministrativeNotification}, " +
                $"{nameof(AutoApproveThreshold)}: {AutoApproveThreshold}";
        }
    }
}
