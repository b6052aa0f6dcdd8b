namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// The strength that passwords of PDF mails must have.
	/// </summary>
	public enum PdfMailPasswordStrength
	{
		Simple = 0,
		Secure = 1
	}
}
