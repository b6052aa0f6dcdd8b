namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The direction of a tracked mail.
    /// </summary>
    public enum MessageTrackType
    {
        Inbound,
        Outbound,
        Internal,
    }
}
