/*
 * Holds De-Mail flags read from an XML report element as boolean properties whose values live in
 * the base class's GetValue/SetValue store, keyed by the property name with false passed as the
 * default. LoadFromModel reads the InboundMessage and ConfirmationMessage children of the given
 * element and sets the flags. IsNoConfirmationRequested is derived from the three confirmation
 * flags rather than stored.
 */
using System.Windows;
using System.Xml.Linq;

using Brarebex.EvdaDor.Common.ReportModel;
using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.MailGateway.OutlookAddIn.InspectionReport
{
    public class DeMailViewModel : MailGatewayViewModelBase
    {
        public bool IsConfirmationOfDispatchRequested
        {
            get { return GetValue(false, "IsConfirmationOfDispatchRequested"); }
            // Setters are private, so the flags change only through LoadFromModel.
            private set { SetValue(value, "IsConfirmationOfDispatchRequested"); }
        }

        public bool IsConfirmationOfReceiptRequested
        {
            get { return GetValue(false, "IsConfirmationOfReceiptRequested"); }
            private set { SetValue(value, "IsConfirmationOfReceiptRequested"); }
        }

        public bool IsConfirmationOfRetrieveRequested
        {
            get { return GetValue(false, "IsConfirmationOfRetrieveRequested"); }
            private set { SetValue(value, "IsConfirmationOfRetrieveRequested"); }
        }

        public bool IsAuthoritative
        {
            get { return GetValue(false, "IsAuthoritative"); }
            private set { SetValue(value, "IsAuthoritative"); }
        }

        public bool IsPrivate
        {
            get { return GetValue(false, "IsPrivate"); }
            private set { SetValue(value, "IsPrivate"); }
        }

        public bool IsNoConfirmationRequested
        {
            // Example: dispatch confirmation requested and the other two not gives false; only
            // when all three are false does this return true.
            get { return !IsConfirmationOfDispatchRequested && !IsConfirmationOfReceiptRequested && !IsConfirmationOfRetrieveRequested; }
        }

        public bool IsDeMailUsed
        {
            get { return GetValue(false, "IsDeMailUsed"); }
            private set { SetValue(value, "IsDeMailUsed"); }
        }

        public bool IsConfirmationMessage
        {
            get { return GetValue(false, "IsConfirmationMessage"); }
            private set { SetValue(value, "IsConfirmationMessage"); }
        }

        public bool IsInboundMessage
        {
            get { return GetValue(false, "IsInboundMessage"); }
            private set { SetValue(value, "IsInboundMessage"); }
        }

        public void LoadFromModel(XElement deMail)
        {
            // A null element changes nothing, so a fresh instance keeps every flag false; flags
            // other than IsDeMailUsed are only ever set from present children, so a later call
            // without them keeps earlier values.
            if (deMail != null)
            {
                XElement inboundMessage = deMail.Element("InboundMessage");
                XElement confirmationMessage = deMail.Element("ConfirmationMessage");

                // Either child is enough: an element with only ConfirmationMessage marks De-Mail
                // used while IsInboundMessage stays false.
                IsDeMailUsed = inboundMessage != null || confirmationMessage != null;

                if (inboundMessage != null)
                {
                    // The confirmation, authority and privacy flags are read from the inbound
                    // child only.
                    IsConfirmationOfDispatchRequested = XDocumentExtensions.GetBooleanOrFalse(inboundMessage, "IsConfirmationOfDispatchRequested");
                    IsConfirmationOfReceiptRequested = XDocumentExtensions.GetBooleanOrFalse(inboundMessage, "IsConfirmationOfReceiptRequested");
                    IsConfirmationOfRetrieveRequested = XDocumentExtensions.GetBooleanOrFalse(inboundMessage, "IsConfirmationOfRetrieveRequested");
                    IsAuthoritative = XDocumentExtensions.GetBooleanOrFalse(inboundMessage, "IsAuthoritative");
                    IsPrivate = XDocumentExtensions.GetBooleanOrFalse(inboundMessage, "IsPrivate");

                    IsInboundMessage = true;
                }

                if (confirmationMessage != null)
                {
                    IsConfirmationMessage = true;
                }
            }
        }
    }
}
