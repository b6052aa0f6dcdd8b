using System.Windows;

using Brarebex.EvdaDor.Setup.UI.Installer;

using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.Settings
{
    /// <summary>
    /// The bootstrapper application the engine starts. It builds the setup's services and the main view
    /// model, which detects; the main dialog shows in full and passive display, quiet runs go on without it.
    /// It runs until the setup stops and quits with the setup's result.
    /// </summary>
    public class EvdaDorBootstrapper : BootstrapperApplication
    {
        protected override void Run()
        {
            var logger = new Logger(Engine);
            var metadata = new BootstrapperMetadata(Engine, Command.BootstrapperApplicationDataPath);
            var bootstrapper = new Bootstrapper(this, logger, metadata);

            using (var settings = new SettingsService(bootstrapper, logger, Command, metadata))
            {
                // Bootstrapper.Stop shuts the dispatcher down, which ends Run.
                var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
                var viewModel = new InstallerMainViewModel(settings);
                if (Command.Display is Display.Full or Display.Passive)
                {
                    viewModel.ShowEditItemDialog();
                }

                application.Run();
            }

            Engine.Quit(bootstrapper.Result);
        }
    }
}
