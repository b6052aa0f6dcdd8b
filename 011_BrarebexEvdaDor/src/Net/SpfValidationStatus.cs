namespace Brarebex.EvdaDor.Net
{
    /// <summary>
    /// Whether the SPF check of a mail ran.
    /// </summary>
    public enum SpfValidationStatus
    {
        NotPerformed,
        Performed,
    }
}
