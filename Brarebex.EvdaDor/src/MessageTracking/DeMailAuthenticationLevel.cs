namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// How strongly the sender of a De-Mail authenticated; Unknown is no level.
    /// </summary>
    public enum DeMailAuthenticationLevel
    {
        Unknown,
        Normal,
        High,
    }
}
