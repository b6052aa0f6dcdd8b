namespace Brarebex.MailGateway.OutlookAddIn.Pdf
{
	/// <summary>
	/// The icon shown beside a <see cref="PhoneNumber"/>.
	/// </summary>
	public enum PhoneType
	{
		Landline,
		Mobile,
	}
}
