namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Which of the web portal's URLs files are uploaded to.
	/// </summary>
	public enum WebPortalUploadUrl
	{
		Internal = 0,
		External = 1
	}
}
