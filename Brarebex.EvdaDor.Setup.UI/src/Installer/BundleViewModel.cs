/*
 * Base for installer view models that read the bootstrapper's display mode and report validation
 * errors according to it. In Full or Passive display the error goes to an error window through
 * SynchronizedInvoke, and otherwise it goes only to the logger.
 */
using WixToolset.BootstrapperApplicationApi;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.ViewModels;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public abstract class BundleViewModel : MailGatewayViewModelBase
    {
        private readonly IBootstrapper _Bootstrapper;
        private readonly ILogger _Logger;

        protected BundleViewModel(IBootstrapper bootstrapper, ILogger logger)
        {
            _Bootstrapper = bootstrapper;
            _Logger = logger;
        }

        public Display DisplayMode => _Bootstrapper.Display;

        protected void HandleValidationError(string headline, string message)
        {
            switch (DisplayMode)
            {
                case Display.Full:
                case Display.Passive:
                    SynchronizedInvoke(() => ShowErrorWindow(headline, message, true));
                    break;

                // Any other display mode gets no window, and headline and message are logged as
                // one line joined by ": ".
                default:
                    _Logger.Log(headline + ": " + message);
                    break;
            }
        }
    }
}
