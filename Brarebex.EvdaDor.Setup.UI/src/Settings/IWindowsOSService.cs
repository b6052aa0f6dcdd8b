using System;

using Brarebex.EvdaDor.Setup.UI.Installer;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// The Windows installation the setup runs on.
    /// </summary>
    public interface IWindowsOSService
    {
        OperatingSystemType Type { get; }
        Version Version { get; }
        string ProgramFilesFolder { get; }
        bool IsRebootPending { get; }
        bool Is2019OrLater { get; }

        /// <summary>
        /// Signs the current user out of Windows.
        /// </summary>
        void SignOut();
    }
}
