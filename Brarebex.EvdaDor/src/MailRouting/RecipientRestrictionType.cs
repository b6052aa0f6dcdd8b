namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// To which recipients an address rewriting entry applies; Undefined is rejected.
    /// </summary>
    public enum RecipientRestrictionType
    {
        Undefined,
        Any,
        Custom,
        DeMail,
    }
}
