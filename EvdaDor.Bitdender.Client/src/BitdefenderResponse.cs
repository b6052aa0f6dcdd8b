namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The scan server's reply. Only the sections the requested scan ran are present; Status,
/// ErrorMsg and ErrorCode are set only when the server reports an error.
/// </summary>
public readonly record struct BitdefenderResponse(
    Antimalware? Antimalware,
    Antispam? Antispam,
    Prefilter? Prefilter,
    Yara? Yara,
    Timing Timing,
    string? Status,
    string? ErrorMsg,
    int ErrorCode);
