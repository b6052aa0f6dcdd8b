/*
 * Decides whether setup may go on by building a PrerequisitesState from flags once the
 * bootstrapper finishes detection. The constructor subscribes to the bootstrapper's DetectComplete
 * and DowngradeDetected events, so it must run before detection starts. It also records at that
 * point whether a reboot was already pending. Each condition is then combined with State through
 * ViewModel.SetFlag, and the result is logged. A downgrade reported by the bootstrapper counts
 * only if it arrives before DetectComplete.
 */
using System;
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.Commands;
using Brarebex.EvdaDor.UI.ViewModels;
using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Prerequisites
{
    public class PrerequisitesViewModel : MailGatewayViewModelBase
    {
        private readonly ISettingsService _Settings;
        private readonly ILogger _Logger;
        /// <summary>
        /// Captured at construction so that a reboot requested during detection does not count;
        /// only the value from when setup started is used for the flag.
        /// </summary>
        private readonly bool _IsRebootRequiredWhenSetupStarted;
        private bool _DowngradeDetected;

        public PrerequisitesState State
        {
            get { return GetValue<PrerequisitesState>(PrerequisitesState.Valid); }
            private set { SetValue(value); }
        }

        public DateTime RequiredServiceContractDate
        {
            get { return GetValue<DateTime>(default(DateTime)); }
            private set { SetValue(value); }
        }

        public Version InstalledBundleVersion
        {
            get { return GetValue<Version>(null); }
            private set { SetValue(value); }
        }

        public Version MinimumVersionForUpdates
        {
            get { return GetValue<Version>(null); }
            private set { SetValue(value); }
        }

        public PrerequisitesViewModel(ISettingsService settings)
        {
            _Settings = settings ?? throw new ArgumentNullException(nameof(settings));

            _Logger = settings.Logger;

            settings.Bootstrapper.DetectComplete += BootstrapperOnDetectComplete;
            settings.Bootstrapper.DowngradeDetected += (_, _) => { _DowngradeDetected = true; };

            MinimumVersionForUpdates = settings.DefaultValues.MinimalEvdaDorVersionForUpdate;
            _IsRebootRequiredWhenSetupStarted = _Settings.WindowsOS.IsRebootPending;
        }

        /// <summary>
        /// Sets RequiredServiceContractDate and InstalledBundleVersion first, because the checks
        /// below read them. Every check runs in turn with the same State.
        /// </summary>
        private void BootstrapperOnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            _Logger.Log("Checking prerequisites");
            RequiredServiceContractDate = _Settings.DefaultValues.RequiredServiceContractDate;
            InstalledBundleVersion = _Settings.Bootstrapper.InstalledBundleVersion;

            _Logger.Log($"Required minimal contract date is {RequiredServiceContractDate} and version {MinimumVersionForUpdates}.");
            _Logger.Log($"Found installed bundle {InstalledBundleVersion}.");
            _Logger.Log($"Windows version is {_Settings.WindowsOS.Version}/{_Settings.WindowsOS.Type}.");
            _Logger.Log($"Reboot is pending after start: {_IsRebootRequiredWhenSetupStarted}.");
            _Logger.Log($"Reboot is pending after detect: {_Settings.WindowsOS.IsRebootPending}.");
            _Logger.Log($"Expert mode enabled: {_Settings.Bootstrapper.IsExpertModeEnabled()}.");
            _Logger.Log($"Is 2019 or later: {_Settings.WindowsOS.Is2019OrLater}.");

            State = ViewModel.SetFlag(_Settings.WindowsOS.Type == OperatingSystemType.Client && _Settings.WindowsOS.Version < _Settings.DefaultValues.MinimumClientVersion, State, PrerequisitesState.IsClientOsInsufficient);
            State = ViewModel.SetFlag(_Settings.WindowsOS.Type == OperatingSystemType.Server && _Settings.WindowsOS.Version < _Settings.DefaultValues.MinimumServerVersion, State, PrerequisitesState.IsServerOsInsufficient);
            State = ViewModel.SetFlag(_Settings.WindowsOS.Type == OperatingSystemType.Server && !_Settings.WindowsOS.Is2019OrLater && _Settings.Bootstrapper.IsExpertModeEnabled(), State, PrerequisitesState.EdiAtEnergyFeatureRequirementsNotMet);
            // A contract that expires on exactly the required date is still flagged, because the
            // comparison is less than or equal.
            State = ViewModel.SetFlag(_Settings.ExistingInstallation.ServiceContractExpiresOn <= _Settings.DefaultValues.RequiredServiceContractDate, State, PrerequisitesState.IsServiceContractInsufficient);
            State = ViewModel.SetFlag(_IsRebootRequiredWhenSetupStarted, State, PrerequisitesState.IsRebootPending);
            // A null installed version means no bundle was found, so the too-old check is skipped
            // on a fresh install.
            State = ViewModel.SetFlag(InstalledBundleVersion != null && InstalledBundleVersion < MinimumVersionForUpdates, State, PrerequisitesState.IsInstalledGatewayVersionToOld);
            // This is skipped when uninstalling. A reported downgrade is enough on its own;
            // otherwise, for example, bundle 2.0 with 3.0 installed sets the flag.
            State = ViewModel.SetFlag(_Settings.Bootstrapper.Action != LaunchAction.Uninstall && (_DowngradeDetected || InstalledBundleVersion != null && _Settings.Bootstrapper.BundleVersion < InstalledBundleVersion), State, PrerequisitesState.NewerVersionInstalled);
            State = ViewModel.SetFlag(InstalledBundleVersion == null && _Settings.Bootstrapper.Action == LaunchAction.Uninstall && !_Settings.Bootstrapper.IsInstalled, State, PrerequisitesState.NoPreviousInstallationToUninstallWasFound);
            // The flag is set only when the process sees exactly one processor.
            State = ViewModel.SetFlag(Environment.ProcessorCount == 1, State, PrerequisitesState.SingleCodeDetected);

            _Logger.Log($"Prerequisite state is {State}.");
        }
    }
}
