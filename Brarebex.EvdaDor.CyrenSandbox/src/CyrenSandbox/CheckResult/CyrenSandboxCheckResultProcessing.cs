namespace Brarebex.EvdaDor.CyrenSandbox.CheckResult;

/// <summary>
/// Represents the result of a check where the hash is known or being analyzed but the threat assessment is not finished yet.
/// </summary>
public class CyrenSandboxCheckResultProcessing : CyrenSandboxCheckResult
{
    /// <summary>
    /// The current status of the analysis.
    /// </summary>
    public CyrenSandboxStatusCode StatusCode { get; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="CyrenSandboxCheckResultProcessing"/> class.
    /// </summary>
    /// <param name="hash">The hash of the file that was checked for.</param>
    /// <param name="statusCode">The current status of the analysis.</param>
    public CyrenSandboxCheckResultProcessing(byte[] hash, CyrenSandboxStatusCode statusCode)
        : base(CyrenSandboxCheckStatus.Unknown, hash)
        => StatusCode = statusCode;
}
