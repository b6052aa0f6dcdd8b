namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// For which domains a corporate mail server may send.
    /// </summary>
    public enum CorporateMailServerDomainRestrictionMode
    {
        None,
        SpecificCorporateDomains,
    }
}
