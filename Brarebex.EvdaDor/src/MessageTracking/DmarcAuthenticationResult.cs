namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The DMARC result tokens of RFC 7489, section 11.2.
    /// </summary>
    public enum DmarcAuthenticationResult
    {
        None,
        Pass,
        Fail,
        TempError,
        PermError,
    }
}
