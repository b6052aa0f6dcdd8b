namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The SPF result tokens of RFC 8601, section 2.7.2.
    /// </summary>
    public enum SpfAuthenticationResult
    {
        None,
        Pass,
        Fail,
        SoftFail,
        Policy,
        Neutral,
        TempError,
        PermError,
    }
}
