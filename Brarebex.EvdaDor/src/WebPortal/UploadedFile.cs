using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// One file of an <see cref="UploadResult"/>: its download URL once the upload is complete, or
	/// the error, and the correlation token for the next part.
	/// </summary>
	[DataContract]
	public class UploadedFile
	{
		[DataMember(Name = "url")]
		public string Url { get; set; }

		[DataMember(Name = "error")]
		public string Error { get; set; }

		[DataMember(Name = "correlationToken")]
		public string CorrelationToken { get; set; }
	}
}
