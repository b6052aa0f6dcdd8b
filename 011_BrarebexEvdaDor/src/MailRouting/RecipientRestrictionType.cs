namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// To which recipients an address rewriting entry applies.
    /// </summary>
    public enum RecipientRestrictionType
    {
        Undefined = 0,
        Any,
        Custom,
        DeMail
    }
}
