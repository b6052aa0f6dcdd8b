namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// What happens to a mail whose sender was not validated for the DoI check.
    /// </summary>
    public enum DoiInvalidSenderBehaviour
    {
        RejectMail,
    }
}
