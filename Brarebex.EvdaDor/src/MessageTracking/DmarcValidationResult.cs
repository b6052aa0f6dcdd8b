namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The outcome of a DMARC check; Success and BestGuessPass authenticate the From domain.
    /// </summary>
    public enum DmarcValidationResult
    {
        None,
        Success,
        BestGuessPass,
        Failed,
    }
}
