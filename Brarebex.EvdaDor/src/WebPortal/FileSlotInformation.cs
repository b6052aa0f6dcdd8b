using System.Collections.Generic;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// The slot the web portal reserves for a chunked upload (the reply of api/file/new). With
	/// pre-signed URLs the parts go to encrypted cloud storage, one URL per part.
	/// </summary>
	public class FileSlotInformation
	{
		public string FileId { get; set; }

		public long PartSize { get; set; }

		public IEnumerable<string> PreSignedUrls { get; set; }

		public string Base64EncryptionKey { get; set; }
	}
}
