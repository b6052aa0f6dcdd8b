using System;

namespace Brarebex.EvdaDor.CyrenSandbox.CheckResult;

/// <summary>
/// Represents the result of a check where the hash is currently unknown but can be uploaded.
/// </summary>
public class CyrenSandboxCheckResultUnknown : CyrenSandboxCheckResult
{
    /// <summary>
    /// The URL where the file can be uploaded to.
    /// </summary>
    public Uri UploadUrl { get; }
    
    /// <summary>
    /// If the file can be uploaded.
    /// </summary>
    public bool IsUploadAvailable => UploadUrl != null;

    /// <summary>
    /// Initializes a new instance of the <see cref="CyrenSandboxCheckResultUnknown"/> class.
    /// </summary>
    /// <param name="uploadUrl">The URL to upload the content to.</param>
    /// <param name="hash">The hash of the file that was checked for.</param>
    public CyrenSandboxCheckResultUnknown(Uri uploadUrl, byte[] hash)
        : base(CyrenSandboxCheckStatus.Unknown, hash)
        => UploadUrl = uploadUrl;
}
