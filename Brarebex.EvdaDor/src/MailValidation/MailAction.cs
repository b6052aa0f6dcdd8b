namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// What is done with a mail after its validation.
    /// </summary>
    public enum MailAction
    {
        Pass,
        RejectPermanently,
        RejectTemporatily,
        DropSilently,
        NoAction,
    }
}
