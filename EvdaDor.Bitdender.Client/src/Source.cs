namespace EvdaDor.Bitdender.Client;

/// <summary>
/// Where the prefilter's verdict came from, read by name.
/// </summary>
public enum Source
{
    Local,
    Cloud
}
