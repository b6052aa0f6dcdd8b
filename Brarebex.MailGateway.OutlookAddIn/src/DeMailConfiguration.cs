namespace Brarebex.MailGateway.OutlookAddIn
{
    /// <summary>
    /// The De-Mail part of the <see cref="AddinConfiguration"/>.
    /// </summary>
    public class DeMailConfiguration
    {
        /// <summary>
        /// Gets or sets whether the sender's De-Mail domain may request a confirmation of retrieve.
        /// </summary>
        public bool IsConfirmationOfRetrieveAvailable { get; set; }
    }
}
