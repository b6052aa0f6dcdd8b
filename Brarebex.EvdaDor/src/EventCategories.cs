namespace Brarebex.EvdaDor
{
    /// <summary>
    /// All known event categories.
    /// </summary>
    public static class EventCategories
    {
        /// <summary>
        /// The category name of all certificate events.
        /// </summary>
        public const string ClientCertificates = "Brarebex.EvdaDor.ClientCertificates";
    }
}
