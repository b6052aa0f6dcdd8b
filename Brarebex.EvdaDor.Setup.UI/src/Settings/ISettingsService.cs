/*
 * Gathers the services the setup screens use: the bootstrapper and its metadata, databases,
 * default values, an earlier installation, the log, package messages and Windows.
 */
namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// The services the setup screens work with.
    /// </summary>
    public interface ISettingsService
    {
        IBootstrapper Bootstrapper { get; }
        IBootstrapperMetadata BootstrapperMetadata { get; }
        IDatabaseService Database { get; }
        IDefaultValueService DefaultValues { get; }
        IExistingInstallationService ExistingInstallation { get; }
        ILogger Logger { get; }
        IRemoteInstallerMessageHandler RemoteInstallerMessageHandler { get; }
        IWindowsOSService WindowsOS { get; }
    }
}
