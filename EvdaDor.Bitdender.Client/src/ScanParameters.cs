/*
 * Mutable settings bag for a scan: archive extraction limits, antispam inputs, a nested sandbox
 * submission limit and a file path.
 */
namespace EvdaDor.Bitdender.Client;

public class ScanParameters
{
    public string[] Params { get; set; }
    public int MaxArchiveDepthLevel { get; set; }
    public int MaxExtractRatio { get; set; }
    public int MaxExtractRatioMinSize { get; set; }
    public int MaxArchiveFileCount { get; set; }
    public int MaxArchiveExtractSize { get; set; }
    public int MaxArchiveFileSize { get; set; }
    /// <summary>
    /// Nullable, unlike the other integer settings, so it can be left unspecified.
    /// </summary>
    public int? AntispamExtractURLs { get; set; }
    public string AntispamSourceIP { get; set; }
    public string AntispamMailFrom { get; set; }
    public int AntispamConnAuth { get; set; }
    public int SandboxNestedAutosubmitLimit { get; set; }
    public string File { get; set; }
}
