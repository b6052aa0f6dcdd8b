namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// How a rule handles a failed policy.
    /// </summary>
    public enum PolicyFailureHandling
    {
        Auto
    }
}
