using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.CyrenSandbox.CheckResult;

namespace Brarebex.EvdaDor.CyrenSandbox;

/// <summary>
/// Wrapping class for the Cyren sandbox functionality.
/// </summary>
public interface ICyrenSandboxConnector
{
    /// <summary>
    /// Asynchronously checks if a file has already been stored inside the cloud based sandbox.
    /// </summary>
    /// <param name="hash">The SHA256 hash of the file to check. For example <c>E3B0C44298FC1C149AFBF4C8996FB92427AE41E4649B934CA495991B7852B855</c> for the empty file.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    /// <returns>The result of the check.</returns>
    Task<CyrenSandboxCheckResult> AnalyzeAsync(byte[] hash, CancellationToken cancellationToken);

    /// <summary>
    /// Uploads a new binary file to the sandbox.
    /// </summary>
    /// <param name="uploadUrl">The URL to upload the content to. This address can be retrieved from <see cref="CheckResult.CyrenSandboxCheckResultUnknown.UploadUrl"/>.</param>
    /// <param name="content">The file to upload. Currently supported MIME types can be found in the REST documentation delivered by Cyren.</param>
    /// <param name="hash">The hash of the file. Not needed but useful for logging.</param>
    /// <param name="cancellationToken">A token to cancel the operation.</param>
    Task UploadFileAsync(Uri uploadUrl, Stream content, byte[] hash, CancellationToken cancellationToken);
}
