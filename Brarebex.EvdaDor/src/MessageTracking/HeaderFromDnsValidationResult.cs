namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The DNS check of the domain in the From header.
    /// </summary>
    public enum HeaderFromDnsValidationResult
    {
        NotPerformed,
        Valid,
        Invalid,
    }
}
