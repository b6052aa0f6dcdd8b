/*
 * Tracks whether one setup component is already installed and whether the user wants it, and turns
 * those two flags into an installation decision. The constructor subscribes to the bootstrapper's
 * detection and major-upgrade events. Each handler ignores events for other packages and, on a
 * match, sets both flags to true. Command-line values can later change only the selection.
 * Decision is computed from both flags, so each flag's setter raises its change notification
 * explicitly.
 */
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.ViewModels;
using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Components
{
    public abstract class ComponentViewModelBase : MailGatewayViewModelBase
    {
        protected CoreServiceFeatureId? LegacyFeatureName { get; }

        protected ILogger Logger { get; }

        protected SetupPackageIdentifier SetupPackageId { get; }

        public bool IsAlreadyInstalled

        {
            get => GetValue<bool>();
            // Private: only the detection handlers, MarkForInstallation and ProcessMajorUpdate set
            // it, and all of them set true, so this class never clears it.
            private set
            {
                // A false result from SetValue means the value did not change, so repeated
                // detection events neither log nor re-notify.
                if (SetValue(value))
                {
                    Logger.Log($"Setting property {nameof(IsAlreadyInstalled)} of component {SetupPackageId}/{LegacyFeatureName} to {value}.", nameof(IsAlreadyInstalled));

                    // Decision has no stored value, so bindings only refresh through this explicit
                    // notification.
                    OnPropertyChanged(() => Decision);
                }
            }
        }

        public virtual bool IsSelected
        {
            get => GetValue<bool>();
            set
            {
                if (!SetValue(value))
                {
                    return;
                }

                Logger.Log($"Setting property {nameof(IsSelected)} of component {SetupPackageId}/{LegacyFeatureName} to {value}.", nameof(IsSelected));

                OnPropertyChanged(() => Decision);
            }

        }

        /// <summary>
        /// Installed and selected gives StayInstalled, installed and deselected gives Uninstall,
        /// not installed and selected gives Install, and neither gives StayUninstalled; None is
        /// never returned.
        /// </summary>
        public InstallationDecision Decision
        {
            get
            {
                if (IsAlreadyInstalled)
                {
                    if (IsSelected)
                    {
                        return InstallationDecision.StayInstalled;
                    }

                    return InstallationDecision.Uninstall;
                }

                if (IsSelected)
                {
                    return InstallationDecision.Install;
                }

                return InstallationDecision.StayUninstalled;
            }
        }

        protected ComponentViewModelBase(SetupPackageIdentifier setupPackageId, CoreServiceFeatureId? legacyFeatureName, IBootstrapper bootstrapper, ILogger logger)
        {
            SetupPackageId = setupPackageId;
            LegacyFeatureName = legacyFeatureName;
            Logger = logger;

            // Every component receives every bootstrapper event, which is why each handler first
            // filters by package id.
            bootstrapper.DetectMsiFeature += BootstrapperOnDetectMsiFeature;
            bootstrapper.DetectPackageComplete += BootstrapperOnDetectPackageComplete;
            bootstrapper.MajorUpgradeDetected += BootstrapperOnMajorUpgradeDetected;
        }

        protected virtual void BootstrapperOnMajorUpgradeDetected(object sender, MajorUpgradeDetectedEventArgs e)
        {
            if (e.PackageId != SetupPackageId)
            {
                return;
            }

            // We marked the component for installation. The installation will actually do an update.
            MarkForInstallation();
        }

        /// <summary>
        /// Sets IsAlreadyInstalled before IsSelected; with both true, Decision ends as
        /// StayInstalled.
        /// </summary>
        protected void MarkForInstallation()
        {
            Logger.Log($"Scheduling major upgrade for package {SetupPackageId}.", nameof(MarkForInstallation));

            IsAlreadyInstalled = true;
            IsSelected = true;
        }

        protected virtual void BootstrapperOnDetectPackageComplete(object sender, DetectPackageCompleteEventArgs e)
        {
            Logger.Log($"DetectPackage completed for {e.PackageId}. State: {e.State}", nameof(BootstrapperOnDetectPackageComplete));

            // && binds tighter than ||, so the event is skipped for other packages and also for
            // LegacyCoreSetup when a legacy feature name is set; such a component is judged by
            // BootstrapperOnDetectMsiFeature instead.
            if (e.PackageId != SetupPackageId ||
                e.PackageId == SetupPackageIdentifier.LegacyCoreSetup && LegacyFeatureName.HasValue)
            {
                return;
            }

            if (e.State == PackageState.Present)
            {
                Logger.Log($"Package is present. Setting AlreadyInstalled to true.", nameof(BootstrapperOnDetectPackageComplete));

                IsAlreadyInstalled = true;
                IsSelected = true;
            }
        }

        /// <summary>
        /// Reaches the same end state as MarkForInstallation, but without logging and with the
        /// flags set in the opposite order.
        /// </summary>
        public void ProcessMajorUpdate()
        {
            IsSelected = true;
            IsAlreadyInstalled = true;
        }

        private void BootstrapperOnDetectMsiFeature(object sender, DetectMsiFeatureEventArgs e)
        {
            // Ignore irrelevant features
            if (e.PackageId != SetupPackageId &&
                (LegacyFeatureName == null || e.PackageId != SetupPackageIdentifier.LegacyCoreSetup || e.FeatureId != LegacyFeatureName))
            {
                return;
            }

            // Only a locally installed feature counts; absent or other states leave both flags
            // unchanged.
            if (e.State == FeatureState.Local)
            {
                Logger.Log($"Feature is present. Setting AlreadyInstalled to true.", nameof(BootstrapperOnDetectMsiFeature));

                IsAlreadyInstalled = true;
                IsSelected = true;
            }
        }

        public virtual void LoadFromCommandLine(IBootstrapper bootstrapper, ILogger logger, string parameterName, string relatedParameterName = null)
        {
            logger.Log($"Determining setting for {parameterName}", nameof(LoadFromCommandLine));

            // Reads parameterName first, then relatedParameterName; if both are missing, or no
            // related name is given, IsSelected keeps its current value.
            if (!bootstrapper.TryGetNumericValue(parameterName, out var selected))
            {
                logger.Log($"Did not find setting for {parameterName}. Falling back to {relatedParameterName} instead.", nameof(LoadFromCommandLine));

                if (relatedParameterName != null)
                {
                    logger.Log($"Looking up related feature {relatedParameterName}.", nameof(LoadFromCommandLine));
                    if (!bootstrapper.TryGetNumericValue(relatedParameterName, out selected))
                    {
                        logger.Log($"Did not find setting for {relatedParameterName}.", nameof(LoadFromCommandLine));
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            logger.Log($"Selected: {selected != 0}", nameof(LoadFromCommandLine));
            // Any non-zero value selects: 1 or 2 gives true, 0 gives false.
            IsSelected = selected != 0;
        }
    }

    /// <summary>
    /// Results of Decision; None is the default and is never produced by it.
    /// </summary>
    public enum InstallationDecision
    {
        None,
        StayInstalled,
        StayUninstalled,
        Install,
        Uninstall
    }
}
