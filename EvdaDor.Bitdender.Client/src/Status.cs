namespace EvdaDor.Bitdender.Client;

/// <summary>
/// Whether a scan section completed, read by name.
/// </summary>
public enum Status
{
    Ok,
    Error
}
