using System;

namespace EvdaDor.Bitdender.Client;

/// <summary>
/// Spam categories; each name equals the server's threat string, matched case-insensitively.
/// </summary>
[Flags]
public enum BitdefenderSpamCategories
{
    None = 0,
    Spam = 1,
    Phishing = 2
}
