namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// The kind of a validation entry; the binary message track form stores it in front of each entry.
    /// </summary>
    public enum ValidationEntryType
    {
        FilterValidationEntry,
        ActionValidationEntry,
        PolicyValidationEntry,
        LevelOfTrustValidationEntry,
        ContentFilterValidationEntry,
    }
}
