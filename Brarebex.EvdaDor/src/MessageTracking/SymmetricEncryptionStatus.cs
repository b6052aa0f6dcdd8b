namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The outcome of a password-based encryption.
    /// </summary>
    public enum SymmetricEncryptionStatus
    {
        Success,
        UnknownError,
    }
}
