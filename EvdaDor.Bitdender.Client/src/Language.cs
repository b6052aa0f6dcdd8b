namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The message language the antispam scan detected, with its confidence.
/// </summary>
public readonly record struct Language(string? Code, int Confidence);
