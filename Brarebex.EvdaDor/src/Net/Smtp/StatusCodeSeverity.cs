namespace Brarebex.EvdaDor.Net.Smtp
{
    /// <summary>
    /// The class (first number) of an enhanced status code according to RFC 3463.
    /// </summary>
    public enum StatusCodeSeverity
    {
        Success = 2,
        TransientError = 4,
        PermanentError = 5
    }
}
