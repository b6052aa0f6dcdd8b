namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Global settings class which contains settings independent of tenants
    /// </summary>
    public class GlobalSettings
    {
        /// <summary>
        /// The language to use by default for the email hint button.
        /// </summary>
        public const string DefaultEmailHintLanguage = "de";

        /// <summary>
        /// The language to use by default for notifications for unknown partners.
        /// </summary>
        public static readonly string[] DefaultNotificationLanguages = new[] { DefaultEmailHintLanguage };
    }
}
