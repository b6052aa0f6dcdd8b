namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The outcome of signing a mail.
    /// </summary>
    public enum SigningStatus
    {
        Success,
        NoSigningKeyAvailable,
    }
}
