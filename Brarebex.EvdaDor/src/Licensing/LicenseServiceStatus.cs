namespace Brarebex.EvdaDor.Licensing
{
    /// <summary>
    /// Whether the licence service could be reached to check the licence.
    /// </summary>
    public enum LicenseServiceStatus
    {
        Unknown = 0,
        Available,
        Unavailable
    }
}
