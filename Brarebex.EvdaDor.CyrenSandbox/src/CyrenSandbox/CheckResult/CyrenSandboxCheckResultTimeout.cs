namespace Brarebex.EvdaDor.CyrenSandbox.CheckResult;

/// <summary>
/// Represents the result of a check where the analysis has taken too long and timed out.
/// </summary>
public class CyrenSandboxCheckResultTimeout : CyrenSandboxCheckResult
{
    /// <summary>
    /// If the server had a problem processing the file it may contain an error message.
    /// </summary>
    public string ErrorMessage { get; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="CyrenSandboxCheckResultTimeout"/> class.
    /// </summary>
    /// <param name="hash">The hash of the file that was checked for.</param>
    /// <param name="errorMessage">The error message returned by the server.</param>
    public CyrenSandboxCheckResultTimeout(byte[] hash, string errorMessage)
        : base(CyrenSandboxCheckStatus.Timeout, hash)
        => ErrorMessage = errorMessage;
}
