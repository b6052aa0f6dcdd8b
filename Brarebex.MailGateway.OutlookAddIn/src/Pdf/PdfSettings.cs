/*
 * Plain settings object with settable properties for the PDF protection mode, password and
 * text-message options; it has no logic.
 */
namespace Brarebex.MailGateway.OutlookAddIn.Pdf
{
	public class PdfSettings
	{
		public PdfProtectionMode PdfProtectionMode { get; set; }

		public bool AutoGeneratePassword { get; set; }

		public string EncryptionPassword { get; set; }

		public bool SendPasswordViaTextMessage { get; set; }

		public string TextMessagePhoneNumber { get; set; }

		public bool ForcePasswordNotification { get; set; }
	}
}
