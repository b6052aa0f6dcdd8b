namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The delivery state of a mail or of one of its recipients.
    /// </summary>
    public enum DeliveryStatus
    {
        Pending,
        Delivered,
        Rejected,
        Failed,
    }
}
