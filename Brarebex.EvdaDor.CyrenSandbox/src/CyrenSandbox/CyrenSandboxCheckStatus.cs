namespace Brarebex.EvdaDor.CyrenSandbox;

/// <summary>
/// Values for the status of a document
/// </summary>
public enum CyrenSandboxCheckStatus
{
    /// <summary>
    /// The state is not known.
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    None,

    /// <summary>
    /// The document was checked for know malicious signatures and no match was found.
    /// </summary>
    Clean,
    
    /// <summary>
    /// The document matched to a know malicious signature.
    /// </summary>
    Infected,
    
    /// <summary>
    /// The status of the document is currently unknown. This can be because it is actively being checked
    /// or because running mode of analysis has to be configured to "Block until verdict reached".
    /// </summary>
    Unknown,

    /// <summary>
    /// The document is too large to be analyzed by the sandbox
    /// </summary>
    EntityTooLarge,
    
    /// <summary>
    /// The document took too long to be analyzed and has timed out
    /// </summary>
    Timeout
}
