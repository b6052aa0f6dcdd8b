namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The status of an ARC chain (RFC 8617, "cv="), parsed case-insensitively from the "arc" result.
    /// </summary>
    public enum ArcChainStatus
    {
        None,
        Pass,
        Fail,
    }
}
