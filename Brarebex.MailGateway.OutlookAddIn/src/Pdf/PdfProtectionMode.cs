namespace Brarebex.MailGateway.OutlookAddIn.Pdf
{
	/// <summary>
	/// How the gateway protects a message with PDF encryption.
	/// </summary>
	public enum PdfProtectionMode
	{
		/// <summary>No PDF protection.</summary>
		None,

		/// <summary>The message content goes into an encrypted PDF (<see cref="Headers.ConvertMailContentToPdf"/>).</summary>
		ConvertMailContentToPdf,

		/// <summary>Only the attached documents are encrypted (<see cref="Headers.DocumentOnlyEncryption"/>).</summary>
		DocumentOnlyEncryption,
	}
}
