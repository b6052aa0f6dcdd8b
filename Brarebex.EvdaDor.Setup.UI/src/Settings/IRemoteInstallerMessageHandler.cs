using System;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// Receives the messages the installer packages send while they run.
    /// </summary>
    public interface IRemoteInstallerMessageHandler
    {
        /// <summary>
        /// Identifies the channel; the setup hands it to the packages.
        /// </summary>
        Guid Id { get; }

        event EventHandler<RemoteInstallerMessage> NewMessage;
    }
}
