namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Why a mail was not signed.
    /// </summary>
    public enum NoSigningReason
    {
        NoSigningKeyAvailable,
        AlreadySigned,
    }
}
