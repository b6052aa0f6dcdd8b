namespace EvdaDor.Bitdender.Client;

/// <summary>
/// Whether Yara rules matched, read by name; None when Yara did not run.
/// </summary>
public enum YaraStatus
{
    None,
    NoMatch,
    Match
}
