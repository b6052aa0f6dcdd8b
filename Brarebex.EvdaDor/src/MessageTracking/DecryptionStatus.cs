namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The outcome of decrypting a mail.
    /// </summary>
    public enum DecryptionStatus
    {
        Success,
        NoDecryptionKeyAvailable,
        Failed,
    }
}
