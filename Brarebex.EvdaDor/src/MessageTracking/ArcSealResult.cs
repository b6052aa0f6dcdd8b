namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The outcome of sealing a mail with ARC.
    /// </summary>
    public enum ArcSealResult
    {
        Success,
        NoDkimKeyAvailable,
        ChainAlreadyFailed,
        UnexpectedError,
    }
}
