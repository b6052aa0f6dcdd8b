namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Why an ARC chain failed; None for a passing chain.
    /// </summary>
    public enum ArcFailureReason
    {
        None,
        InvalidSeal,
        InvalidMessageSignature,
        MissingHeader,
    }
}
