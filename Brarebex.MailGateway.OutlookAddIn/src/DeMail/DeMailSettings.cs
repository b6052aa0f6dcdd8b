namespace Brarebex.MailGateway.OutlookAddIn.DeMail
{
	/// <summary>
	/// The De-Mail send options of a message.
	/// </summary>
	public class DeMailSettings
	{
		public bool IsConfirmationOfDispatchRequested { get; set; }

		public bool IsConfirmationOfReceiptRequested { get; set; }

		public bool IsConfirmationOfRetrieveRequested { get; set; }

		public bool Private { get; set; }

		public bool SenderAuthenticated { get; set; }
	}
}
