namespace Brarebex.EvdaDor.Licensing
{
    /// <summary>
    /// The anti-spam feature as the licence grants it.
    /// </summary>
    public sealed class AntiSpamFeature
    {
        public AntiSpamFeature(FeatureStatus status, int licensedAtpUsers)
        {
            Status = status;
            LicensedAtpUsers = licensedAtpUsers;
        }

        public FeatureStatus Status { get; }

        /// <summary>
        /// The number of users licensed for Advanced Threat Protection.
        /// </summary>
        public int LicensedAtpUsers { get; }
    }
}
