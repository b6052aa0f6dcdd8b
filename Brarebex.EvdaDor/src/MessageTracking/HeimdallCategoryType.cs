namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The category of a threat analysis finding.
    /// </summary>
    public enum HeimdallCategoryType
    {
        Unknown,
        Spam,
        Phishing,
        Malware,
    }
}
