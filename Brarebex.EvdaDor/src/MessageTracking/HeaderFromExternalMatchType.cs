namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// How the From header matched a local address.
    /// </summary>
    public enum HeaderFromExternalMatchType
    {
        ExactMatch,
        PatternMatch,
    }
}
