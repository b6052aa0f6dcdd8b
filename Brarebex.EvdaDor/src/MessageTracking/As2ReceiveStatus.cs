namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The outcome of receiving an AS2 message.
    /// </summary>
    public enum As2ReceiveStatus
    {
        Success,
        Failed,
    }
}
