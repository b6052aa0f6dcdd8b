namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The spam categories the server named and its threat level.
/// </summary>
public readonly record struct BitdefenderSpamVerdict(BitdefenderSpamCategories Categories, int ThreatLevel);
