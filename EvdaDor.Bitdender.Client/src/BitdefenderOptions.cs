using System;

namespace EvdaDor.Bitdender.Client;

/// <summary>
/// Where the scan server listens and the archive limits sent with each scan. A limit left at
/// zero is not sent, so the server's own default applies.
/// </summary>
public class BitdefenderOptions
{
    /// <summary>
    /// The scan server on this machine, used while ServerAddress is not set.
    /// </summary>
    public static readonly Uri DefaultServerAddress = new Uri("http://localhost/");

    public Uri ServerAddress { get; set; }
    public int MaxArchiveDepthLevel { get; set; }
    public int MaxExtractRatio { get; set; }
    public int MaxExtractRatioMinSize { get; set; }
    public int MaxArchiveFileCount { get; set; }
    public int MaxArchiveSize { get; set; }
}
