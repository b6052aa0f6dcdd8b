namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Why an upload of a large file to the web portal failed.
	/// </summary>
	public enum LargeFileUploadError
	{
		Unknown = 0,
		ServiceUnavailable,
		Unauthorized,
		Forbidden,
		FileTooLarge,
		InternalServerError
	}
}
