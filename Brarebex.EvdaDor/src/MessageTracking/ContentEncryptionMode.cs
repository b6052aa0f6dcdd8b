namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// How the content of a mail is to be encrypted.
    /// </summary>
    public enum ContentEncryptionMode
    {
        None,
        Automatic,
        Required,
    }
}
