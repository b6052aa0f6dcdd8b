namespace Brarebex.EvdaDor.Licensing
{
    public static class AntiSpamFeatureExtensions
    {
        /// <summary>
        /// Indicates whether Advanced Threat Protection is licensed.
        /// </summary>
        public static bool IsAdvancedThreatProtectionLicensed(this AntiSpamFeature feature)
        {
            // Both conditions are needed: a licensed feature with zero ATP users counts as not
            // licensed.
            return feature.Status == FeatureStatus.Licensed && feature.LicensedAtpUsers != 0;
        }
    }
}
