namespace Brarebex.MailGateway.OutlookAddIn.Pdf
{
	/// <summary>
	/// The kind of a phone number offered for the password text message.
	/// </summary>
	public enum PhoneNumberType
	{
		None,
		Telephone,
		MobilePhone,
		Fax,
		Other,
	}
}
