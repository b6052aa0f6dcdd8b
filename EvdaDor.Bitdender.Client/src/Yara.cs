namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The Yara section of a reply; MatchedNested names the extracted item that matched.
/// </summary>
public readonly record struct Yara(YaraStatus Status, int Timing, string? Match, string? MatchedNested);
