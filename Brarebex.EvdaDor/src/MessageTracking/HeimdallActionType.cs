namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The action a threat analysis recommends.
    /// </summary>
    public enum HeimdallActionType
    {
        None,
        Deliver,
        Quarantine,
        Reject,
    }
}
