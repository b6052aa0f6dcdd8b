namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// The validation mode of a rule.
    /// </summary>
    public enum ValidationMode
    {
        Default
    }
}
