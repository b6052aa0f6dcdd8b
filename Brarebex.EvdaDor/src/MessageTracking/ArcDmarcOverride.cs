namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// How a trusted ARC chain overrode a failed DMARC check.
    /// </summary>
    public enum ArcDmarcOverride
    {
        None,
        TreatSenderAsSender,
        TreatOriginatorAsSender,
        BestGuessPass,
    }
}
