namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Why a mail was not encrypted for a recipient.
    /// </summary>
    public enum NoEncryptionReason
    {
        NoEncryptionKeyAvailable,
        NotRequired,
    }
}
