/*
 * Creates and holds the setup's shared services, giving UI code one object that reaches the
 * bootstrapper, logger, command, metadata and the services built here. The logger and bootstrapper
 * are assigned first because WindowsOSService receives this instance and logs through it in its
 * own constructor. ExistingInstallationService scans the machine as soon as it is created.
 * Disposal covers only the remote installer message handler, and only when it implements
 * IDisposable. Command is the only property with a public setter.
 */
using System;

using Brarebex.EvdaDor.Setup.UI.Settings;

using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.Settings
{
    public sealed class SettingsService : ISettingsService, IDisposable
    {
        public IDatabaseService Database { get; }

        public IWindowsOSService WindowsOS { get; }

        public IExistingInstallationService ExistingInstallation { get; }

        public IBootstrapperMetadata BootstrapperMetadata { get; }

        public ILogger Logger { get; }

        public IDefaultValueService DefaultValues { get; }

        public IBootstrapper Bootstrapper { get; }

        public IBootstrapperCommand Command { get; set; }

        public IRemoteInstallerMessageHandler RemoteInstallerMessageHandler { get; }

        public SettingsService(IBootstrapper bootstrapper, Logger logger, IBootstrapperCommand command, BootstrapperMetadata bootstrapperMetadata)
        {
            Bootstrapper = bootstrapper;
            Command = command;
            Logger = logger;
            BootstrapperMetadata = bootstrapperMetadata;

            Database = new DatabaseService(Logger);
            WindowsOS = new WindowsOSService(this);
            ExistingInstallation = new ExistingInstallationService(Logger, Bootstrapper);
            DefaultValues = new DefaultValueService();
            RemoteInstallerMessageHandler = new RemoteInstallerMessageHandler(Logger);
        }

        public void Dispose()
        {
            if (RemoteInstallerMessageHandler is IDisposable remoteInstallerMessageHandler)
            {
                remoteInstallerMessageHandler.Dispose();
            }
        }
    }
}
