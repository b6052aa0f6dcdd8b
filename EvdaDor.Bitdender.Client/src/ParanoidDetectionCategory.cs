namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The category of a paranoid-mode detection, read by name.
/// </summary>
public enum ParanoidDetectionCategory
{
    None,
    Suspicious
}
