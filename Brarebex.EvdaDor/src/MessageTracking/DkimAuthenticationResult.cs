namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The DKIM result tokens of RFC 8601, section 2.7.1.
    /// </summary>
    public enum DkimAuthenticationResult
    {
        None,
        Pass,
        Fail,
        Policy,
        Neutral,
        TempError,
        PermError,
    }
}
