namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The prefilter's verdict, read by name.
/// </summary>
public enum PreFilterResult
{
    Unknown,
    Clean,
    Infected,
    Suspicious
}
