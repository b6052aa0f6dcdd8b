namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Why a mail was rejected.
    /// </summary>
    public enum RejectReason
    {
        None,
        SpamOrVirus,
        Policy,
        LoopDetected,
    }
}
