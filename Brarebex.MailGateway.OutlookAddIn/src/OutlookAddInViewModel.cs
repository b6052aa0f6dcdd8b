using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.MailGateway.OutlookAddIn
{
    /// <seealso cref="Brarebex.EvdaDor.UI.ViewModels.MailGatewayViewModelBase" />
    public abstract class OutlookAddInViewModel : MailGatewayViewModelBase
    {
        /// <summary>
        /// Gets the add-in configuration manager
        /// </summary>
        protected AddinConfiguration AddinConfiguration
        {
            get;
            // Only this base class can assign the configuration; derived view models can read it
            // but not replace it.
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookAddInViewModel"/> class.
        /// </summary>
        protected OutlookAddInViewModel() 
        {
            // The shared configuration instance is captured once at construction, so every view
            // model derived from this base works against the same configuration object.
            AddinConfiguration = AddinConfiguration.Instance;
        }
    }
}
