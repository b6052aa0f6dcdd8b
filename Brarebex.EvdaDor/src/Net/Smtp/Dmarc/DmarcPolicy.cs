namespace Brarebex.EvdaDor.Net.Smtp.Dmarc
{
    /// <summary>
    /// The policy a domain publishes in its DMARC record (RFC 7489, "p=").
    /// </summary>
    public enum DmarcPolicy
    {
        None,
        Quarantine,
        Reject,
    }
}
