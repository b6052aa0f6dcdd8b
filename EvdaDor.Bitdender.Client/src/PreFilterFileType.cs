namespace EvdaDor.Bitdender.Client;

/// <summary>
/// The file type the prefilter found, read by name.
/// </summary>
public enum PreFilterFileType
{
    Unknown,
    Archive,
    Document,
    Executable
}
