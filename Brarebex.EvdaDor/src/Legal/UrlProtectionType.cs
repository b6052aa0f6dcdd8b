namespace Brarebex.EvdaDor.Legal
{
    /// <summary>
    /// When the links of a mail are rewritten for URL protection.
    /// </summary>
    public enum UrlProtectionType
    {
        None,
        Never,
        Always
    }
}
