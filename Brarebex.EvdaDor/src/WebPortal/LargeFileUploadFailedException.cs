using System;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Thrown when a large file could not be uploaded to the web portal.
	/// </summary>
	[Serializable]
	public class LargeFileUploadFailedException : Exception
	{
		public LargeFileUploadFailedException(LargeFileUploadError error, string message, Uri url = null, Exception innerException = null)
			: base(message, innerException)
		{
			Error = error;
			Url = url;
		}

		/// <summary>
		/// Gets why the upload failed.
		/// </summary>
		public LargeFileUploadError Error { get; }

		/// <summary>
		/// Gets the URL the upload was sent to, if known.
		/// </summary>
		public Uri Url { get; }
	}
}
