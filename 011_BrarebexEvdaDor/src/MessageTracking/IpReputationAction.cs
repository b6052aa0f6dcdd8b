namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The action an IP reputation query recommends.
    /// </summary>
    public enum IpReputationAction
    {
        None,
        Accept,
        TemporaryReject,
        PermanentReject,
    }
}
