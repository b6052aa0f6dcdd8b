/*
 * Exposes an inspection report's transport security details as bindable properties that only this
 * class can set, filled by LoadFromModel from an XML element. The Protocol text decides the
 * outcome: if it is empty or "None", the defaults stay. Otherwise IsAvailable becomes true, and
 * the client certificate signer is read when that child element exists.
 */
using System;
using System.Security.Authentication;
using System.Xml.Linq;
using Brarebex.EvdaDor.Common.ReportModel;

namespace Brarebex.MailGateway.OutlookAddIn.InspectionReport
{
    public class TransportSecurityViewModel : OutlookAddInViewModel
    {
        public bool IsAvailable
        {
            get { return GetValue(false); }
            private set { SetValue(value); }
        }

        public string Signer
        {
            get { return GetValue<string>(null); }
            private set { SetValue(value); }
        }

        public SslProtocols Protocol
        {
            get { return GetValue(SslProtocols.None); }
            private set { SetValue(value); }
        }

        public void LoadFromModel(XElement transportSecurity)
        {
            if (transportSecurity == null)
            {
                throw new ArgumentNullException(nameof(transportSecurity));
            }

            var protocol = transportSecurity.GetTextOrEmpty("Protocol");
            if (string.IsNullOrEmpty(protocol) || protocol.Equals("None"))
                return;
            IsAvailable = true;
            // Matching ignores case. If the text names no SslProtocols member, TryParse leaves p
            // at its default of None, so IsAvailable is true while Protocol reads None.
            Enum.TryParse(protocol, true, out SslProtocols p);
            Protocol = p;

            var clientCertificateElement = transportSecurity.Element("ClientCertificate");
            if (clientCertificateElement == null)
                return;
            Signer = clientCertificateElement.GetTextOrEmpty("Signer");
        }
    }
}
