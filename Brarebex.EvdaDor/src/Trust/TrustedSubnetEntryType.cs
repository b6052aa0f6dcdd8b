namespace Brarebex.EvdaDor.Trust
{
    /// <summary>
    /// How a trusted subnet entry came about.
    /// </summary>
    public enum TrustedSubnetEntryType
    {
        Manual,
        Automatic
    }
}
