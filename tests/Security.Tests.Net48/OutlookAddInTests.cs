using System.Xml.Linq;
using Brarebex.EvdaDor.Common.ReportModel;
using Brarebex.MailGateway.OutlookAddIn.Pdf;
using Xunit;

namespace Security.Tests
{
    // Mono cannot load 010's view models (their 002 base holds a DialogBase field, which needs
    // PresentationFramework), so the report reading and phone numbers they rest on are tested.
    public class OutlookAddInTests
    {
        [Fact]
        public void DeMailReportFlagsAreTrueOnlyWhenTheChildSaysTrue()
        {
            var inbound = XElement.Parse("<DeMail><InboundMessage><IsPrivate>true</IsPrivate><IsAuthoritative>yes</IsAuthoritative></InboundMessage></DeMail>").Element("InboundMessage");

            Assert.True(inbound.GetBooleanOrFalse("IsPrivate"));
            Assert.False(inbound.GetBooleanOrFalse("IsAuthoritative"));
            Assert.False(inbound.GetBooleanOrFalse("IsConfirmationOfDispatchRequested"));
        }

        [Fact]
        public void TransportSecurityReportGivesProtocolAndSignerAndEmptyTextWithoutProtocol()
        {
            var report = XElement.Parse("<TransportSecurity><Protocol>Tls12</Protocol><ClientCertificate><Signer>CN=Client</Signer></ClientCertificate></TransportSecurity>");

            Assert.Equal("Tls12", report.GetTextOrEmpty("Protocol"));
            Assert.Equal("CN=Client", report.Element("ClientCertificate").GetTextOrEmpty("Signer"));
            // TransportSecurityViewModel reports no transport security for this empty text.
            Assert.Equal(string.Empty, new XElement("TransportSecurity").GetTextOrEmpty("Protocol"));
        }

        [Fact]
        public void OnlyAMobileNumberShowsTheMobileIcon()
        {
            Assert.Equal(PhoneType.Mobile, new PhoneNumber("Mobile", "+49 170 1234567", PhoneNumberType.MobilePhone).PhoneIcon);
            Assert.Equal(PhoneType.Landline, new PhoneNumber("Office", "+49 30 1234567", PhoneNumberType.Telephone).PhoneIcon);
            Assert.Equal(PhoneType.Landline, new PhoneNumber("Fax", "+49 30 7654321", PhoneNumberType.Fax).PhoneIcon);
        }
    }
}
