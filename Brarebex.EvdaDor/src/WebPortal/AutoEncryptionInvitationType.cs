namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// Whether an invitation is the first one or a reminder.
    /// </summary>
    public enum AutoEncryptionInvitationType
    {
        None = 0,
        Initial = 1,
        Reminder = 2
    }
}
