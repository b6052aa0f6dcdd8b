namespace Brarebex.MailGateway.OutlookAddIn
{
    /// <summary>
    /// The add-in's configuration, shared by all view models through <see cref="Instance"/>. The
    /// add-in host fills it when it starts.
    /// </summary>
    public class AddinConfiguration
    {
        /// <summary>
        /// Gets the one configuration instance of the add-in.
        /// </summary>
        public static AddinConfiguration Instance { get; } = new AddinConfiguration();

        /// <summary>
        /// Gets the De-Mail settings of the add-in.
        /// </summary>
        public DeMailConfiguration DeMail { get; } = new DeMailConfiguration();
    }
}
