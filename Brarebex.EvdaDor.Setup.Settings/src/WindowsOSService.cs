/*
 * Describes the operating system for the setup. The server or client type and the program files
 * folder come from the registry and the version from Environment.OSVersion, all captured once in
 * the constructor. Logging goes through the settings service passed in, so that service's Logger
 * must be set before construction. IsRebootPending is evaluated on every access.
 */
using System;

using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Settings;

namespace Brarebex.EvdaDor.Setup.Settings
{
    public class WindowsOSService : IWindowsOSService
    {
        private static readonly Version Windows2019 = new(10, 0, 17763);
        private readonly ISettingsService _Settings;

        public OperatingSystemType Type { get; }

        public Version Version { get; }

        public string ProgramFilesFolder { get; }

        public WindowsOSService(ISettingsService settings)
        {
            _Settings = settings;
            Type = ReadOsType();
            Version = Environment.OSVersion.Version;
            ProgramFilesFolder = ReadProgramFilesFolder();
        }

        private OperatingSystemType ReadOsType()
        {
            var installationType = RegistryReader.ReadStringKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "InstallationType");
            _Settings.Logger.Log("The operating system returned '" + installationType + @"' as operating system type.", nameof(ReadOsType));

            // Any value other than Client counts as Server, including null when the registry value
            // is missing.
            return installationType switch
            {
                "Server" => OperatingSystemType.Server,
                "Client" => OperatingSystemType.Client,
                _ => OperatingSystemType.Server
            };
        }

        private string ReadProgramFilesFolder()
        {
            var programFilesFolder = RegistryReader.ReadStringKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion", "ProgramFilesDir");
            // Returns null instead of failing, so callers must handle a missing folder.
            if (programFilesFolder == null)
            {
                var message = $@"The registry path 'SOFTWARE\Microsoft\Windows\CurrentVersion\ProgramFilesDir' returns no value.";
                _Settings.Logger.Log(message, nameof(ReadProgramFilesFolder));

                return null;
            }

            return programFilesFolder;
        }

        public bool IsRebootPending
        {
            get
            {
                // A non-zero RebootPending bootstrapper variable decides first. Otherwise, a
                // CurrentRebootAttempts value above 0 means a reboot is pending; a missing or
                // non-DWORD value becomes -1, meaning not pending.
                if (_Settings.Bootstrapper.TryGetNumericValue("RebootPending", out var rebootPending) && rebootPending != 0)
                {
                    return true;
                }

                return RegistryReader.ReadNumberKey(@"SOFTWARE\Microsoft\ServerManager", "CurrentRebootAttempts").GetValueOrDefault(-1) > 0;
            }
        }

        /// <summary>
        /// Compares the full version, so 10.0.17763 and any later build count as 2019 or later.
        /// </summary>
        public bool Is2019OrLater => Version >= Windows2019;

        public void SignOut()
        {
            // The return value of ExitWindowsEx is ignored.
            SafeNativeMethods.ExitWindowsEx(0, 262146);
        }
    }
}
