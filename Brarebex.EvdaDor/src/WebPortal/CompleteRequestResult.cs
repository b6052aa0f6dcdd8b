using System.Diagnostics.CodeAnalysis;

using Brarebex.Net;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Represents the result of <see cref="IAttachmentManager.CompleteRequest"/>.
	/// </summary>
	public record CompleteRequestResult(string DownloadUrl);
}
