namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The kind of a recipient info.
    /// </summary>
    public enum RecipientInfoType
    {
        IssuerAndSerialNumber,
        PgpRecipient,
    }
}
