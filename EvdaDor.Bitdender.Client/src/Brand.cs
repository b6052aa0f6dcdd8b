namespace EvdaDor.Bitdender.Client;

/// <summary>
/// A brand the antispam scan found in the message.
/// </summary>
public readonly record struct Brand(int Id, string? Name);
