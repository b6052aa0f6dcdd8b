namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The state of a sandbox submission, read by name.
/// </summary>
public enum SandboxStatus
{
    None,
    Submitted,
    Finished,
    Error
}
