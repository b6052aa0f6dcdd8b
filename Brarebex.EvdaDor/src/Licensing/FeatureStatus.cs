namespace Brarebex.EvdaDor.Licensing
{
    /// <summary>
    /// Whether the licence grants a feature.
    /// </summary>
    public enum FeatureStatus
    {
        NotLicensed,
        Licensed
    }
}
