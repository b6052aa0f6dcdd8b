namespace Brarebex.EvdaDor.CyrenSandbox.CheckResult;

/// <summary>
/// Represents the result of a check if a hash is known to the Cyren sandbox.
/// </summary>
public abstract class CyrenSandboxCheckResult
{
    /// <summary>
    /// Status of the known hash to the Cyren sandbox.
    /// </summary>
    public CyrenSandboxCheckStatus Status { get; }
    
    /// <summary>
    /// The hash of the file that was checked for.
    /// </summary>
    public byte[] Hash { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CyrenSandboxCheckResult"/> class.
    /// </summary>
    /// <param name="status">The status of the hash.</param>
    /// <param name="hash">The hash of the file that was checked for.</param>
    protected CyrenSandboxCheckResult(CyrenSandboxCheckStatus status, byte[] hash)
    {
        // Neither status nor hash is validated here; subclasses decide, and the hash array is
        // stored by reference, not copied.
        Status = status;
        Hash = hash;
    }
}
