/*
 * View model behind the setup bootstrapper's main dialog. The constructor reads the bootstrapper's
 * action, bundle version, install state and elevation, builds the sub view models and starts
 * detection. When detection completes, it fixes the installation type, applies default component
 * choices and loads the sub view models from the bootstrapper. It then tests database connections
 * asynchronously and raises DetectCompleted. Without the full display, it also runs uninstall,
 * layout or validation by itself. The Validate methods check the user's choices and hand the
 * actual work to ProgressAndResult, and TryCancel ends the bundle with an exit code chosen from
 * the applying state.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Threading.Tasks;
using System.Windows;

using JetBrains.Annotations;

using Brarebex.EvdaDor.Setup.UI.Components;
using Brarebex.EvdaDor.Setup.UI.DatabaseUser;
using Brarebex.EvdaDor.Setup.UI.InstallationPath;
using Brarebex.EvdaDor.Setup.UI.LicenceAgreement;
using Brarebex.EvdaDor.Setup.UI.Prerequisites;
using Brarebex.EvdaDor.Setup.UI.Properties;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.Common;
using Brarebex.EvdaDor.UI.Dialogs;
using Brarebex.EvdaDor.UI.ViewModels;

using WixToolset.BootstrapperApplicationApi;
using WixToolset.Dtf.WindowsInstaller;

using IExistingInstallation = Brarebex.EvdaDor.Setup.UI.Settings.IExistingInstallationService;
using LaunchAction = WixToolset.BootstrapperApplicationApi.LaunchAction;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public class InstallerMainViewModel : BundleViewModel
    {
        /// <summary>
        /// Set once in the constructor and true only when the bundle variable WixBundleElevated
        /// exists and equals 1; a missing variable counts as not elevated.
        /// </summary>
        private readonly bool _CurrentProcessIsElevated;
        private readonly IBootstrapper _Bootstrapper;
        private readonly ILogger _Logger;
        private readonly IWindowsOSService _OSService;

        /// <summary>
        /// True only when the process is not elevated, the task is not Layout, and there is no
        /// licence gate still open. For example, an installation whose licence is required but not
        /// yet accepted shows no icon, while an uninstall shows it regardless of the licence.
        /// </summary>
        public bool ShowElevationIcon => !_CurrentProcessIsElevated && 
                                         InstallerTask != InstallerTask.Layout &&
                                         (InstallerTask == InstallerTask.Uninstall ||
                                          LicenseAgreement.Accepted ||
                                          ComponentSelection.IsLicenseAgreementRequired == false);

        [NotNull]
        public ILogger Logger => _Logger;

        public Version InstallerVersion
        {
            // Stays null until the constructor copies BundleVersion into it.
            get => GetValue<Version>(null);
            private set => SetValue(value);
        }

        /// <summary>
        /// Raised only after the post-detect database test finishes, so subscribers see the final
        /// IsSetupBlocked value; it is never raised for the Help task, because detection is not
        /// started then.
        /// </summary>
        public event EventHandler DetectCompleted;

        public bool IsAlreadyInstalled
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public InstallerTask InstallerTask
        {
            get => GetValue(InstallerTask.None);
            set => SetValue(value);
        }

        public InstallationType InstallationType
        {
            get => GetValue(InstallationType.None);
            set
            {
                // IsMoreInformationNeededFromUser depends on InstallationType, so it is
                // re-announced only when SetValue reports that the value changed.
                if (SetValue(value))
                {
                    OnPropertyChanged(() => IsMoreInformationNeededFromUser);
                }
            }
        }

        public OperatingSystemType OperatingSystemType
        {
            get => GetValue(OperatingSystemType.None);
            private init => SetValue(value);
        } 

        public bool IsExpertModeEnabled
        {
            get => GetValue(false);
            set => SetValue(value);
        }

        public InstallationPathViewModel InstallationPath { get; }
        public ComponentSelectionViewModel ComponentSelection { get; }
        public LicenceAgreementViewModel LicenseAgreement { get; }
        public PrerequisitesViewModel Prerequisites { get; }

        public ProgressAndResultViewModel ProgressAndResult { get; }

        /// <summary>
        /// ProgressAndResult receives this through a lambda in the constructor, so it reads
        /// whatever dialog is assigned here later rather than the null present at construction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Is used via reflection")]
        public DialogBase DialogHandle { get; set; }

        public string NextButtonText
        {
            get
            {
                // The licence gate takes priority: while a required licence is unaccepted the
                // button always reads Next, whatever the installation type.
                if (ComponentSelection.IsLicenseAgreementRequired && LicenseAgreement.Accepted == false)
                {
                    return Resources.InstallerMainViewModel_NextButtonText_Next;
                }

                // Before detection the type is None, and the text depends on whether an async
                // operation is running. For Modify with every component deselected, the button
                // reads Uninstall, matching the uninstall path in ValidateNewOrModify. Any enum
                // value not listed throws.
                return InstallationType switch
                {
                    InstallationType.None => AsyncOperationRunning
                        ? Resources.InstallerMainViewModel_NextButtonText_Install
                        : Resources.InstallerMainViewModel_NextButtonText_None,
                    InstallationType.New => Resources.InstallerMainViewModel_NextButtonText_Install,
                    InstallationType.Modify => ComponentSelection.NoComponentSelected
                        ? Resources.InstallerMainViewModel_NextButtonText_Uninstall
                        : Resources.InstallerMainViewModel_NextButtonText_Modify,
                    InstallationType.Upgrade => Resources.InstallerMainViewModel_NextButtonText_Upgrade,
                    _ => throw new ArgumentOutOfRangeException()
                };
            }
        }

        public InstallerMainViewModel([NotNull] ISettingsService settings) : base(settings.Bootstrapper, settings.Logger)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _Logger = settings.Logger;
            _OSService = settings.WindowsOS;

            InstallerVersion = settings.Bootstrapper.BundleVersion;
            // Only Uninstall, Layout and Help get their own task; Install, Modify and every other
            // launch action fall through to Installation.
            InstallerTask = settings.Bootstrapper.Action switch
            {
                LaunchAction.Uninstall => InstallerTask.Uninstall,
                LaunchAction.Layout => InstallerTask.Layout,
                LaunchAction.Help => InstallerTask.Help,
                _ => InstallerTask.Installation
            };

            IsAlreadyInstalled = settings.Bootstrapper.IsInstalled;
            OperatingSystemType = settings.WindowsOS.Type;

            _CurrentProcessIsElevated = settings.Bootstrapper.TryGetNumericValue("WixBundleElevated", out long wixBundleElevated) && wixBundleElevated == 1;

            IsExpertModeEnabled = settings.Bootstrapper.IsExpertModeEnabled();

            // ComponentSelection is created first because the elevation, button and blocker
            // properties read it; _Bootstrapper must be assigned before ProgressAndResult is
            // built, since it is passed in directly.
            ComponentSelection = RegisterSubViewModel(new ComponentSelectionViewModel(settings, settings.WindowsOS));
            InstallationPath = RegisterSubViewModel(new InstallationPathViewModel(settings));
            LayoutPath = RegisterSubViewModel(new LayoutPathViewModel(settings.Bootstrapper, settings.Logger));
            LicenseAgreement = RegisterSubViewModel(new LicenceAgreementViewModel(settings));
            Prerequisites = RegisterSubViewModel(new PrerequisitesViewModel(settings));
            _Bootstrapper = settings.Bootstrapper;
            // The last two arguments are lambdas, so ProgressAndResult reads DialogHandle and
            // IsExpertModeEnabled at the moment it needs them, not their values now.
            ProgressAndResult = RegisterSubViewModel(new ProgressAndResultViewModel(settings.BootstrapperMetadata,
                                                                                    _Bootstrapper,
                                                                                    settings.Logger,
                                                                                    settings.ExistingInstallation,
                                                                                    settings.RemoteInstallerMessageHandler,
                                                                                    () => DialogHandle,
                                                                                    () => IsExpertModeEnabled));

            // Computed properties here depend on sub view model state, so any change in the
            // licence or component selection re-raises them through SynchronizedInvoke.
            LicenseAgreement.PropertyChanged += (_, _) => SynchronizedInvoke(() =>
            {
                OnPropertyChanged(() => ShowElevationIcon);
                OnPropertyChanged(() => NextButtonText);
            });
            ComponentSelection.PropertyChanged += (_, _) => SynchronizedInvoke(() =>
            {
                OnPropertyChanged(() => ShowElevationIcon);
                OnPropertyChanged(() => NextButtonText);
                OnPropertyChanged(() => IsSetupBlocked);
                OnPropertyChanged(() => IsMoreInformationNeededFromUser);
            });
            PrepareDefaultSettings();
            // Handlers are attached before Detect is called so that no detect event can arrive
            // unhandled.
            _Bootstrapper.DetectBegin += OnDetectBegin;
            _Bootstrapper.DetectComplete += OnDetectComplete;
            _Bootstrapper.MajorUpgradeDetected += OnMajorUpgradeDetected;


            // Help only needs the version and help text, so detection is skipped and
            // OnDetectComplete never runs for it.
            if (InstallerTask != InstallerTask.Help)
            {
                _Bootstrapper.Detect();
            }
        }

        public LayoutPathViewModel LayoutPath { get; }

        /// <summary>
        /// Blocked when prerequisites are in any state other than Valid, or when the component
        /// selection reports database blockers.
        /// </summary>
        public bool IsSetupBlocked => Prerequisites.State != PrerequisitesState.Valid || ComponentSelection.AreDatabaseSetupBlockersPresent;

        public bool IsMoreInformationNeededFromUser => ComponentSelection.IsAnyComponentWithDatabaseAdded || InstallationType == InstallationType.New;

        /// <summary>
        /// Maps a detected major upgrade onto the matching component. The web portal package is
        /// handled as a whole. For the legacy core setup, each installed feature is mapped
        /// separately, and features or packages not listed here are ignored.
        /// </summary>
        private void OnMajorUpgradeDetected(object sender, MajorUpgradeDetectedEventArgs e)
        {
            if (e.PackageId == SetupPackageIdentifier.WebPortal)
            {
                ComponentSelection.WebPortalComponent.ProcessMajorUpdate();
            }
            else if(e.PackageId == SetupPackageIdentifier.LegacyCoreSetup)
            {
                foreach (var feature in e.InstalledFeatures)
                {
                    if (feature == CoreServiceFeatureId.IntranetRole)
                    {
                        ComponentSelection.IntranetRoleComponent.ProcessMajorUpdate();
                    }
                    else if (feature == CoreServiceFeatureId.GatewayRole)
                    {
                        ComponentSelection.GatewayRoleComponent.ProcessMajorUpdate();
                    }
                    else if (feature == CoreServiceFeatureId.ManagementConsole)
                    {
                        ComponentSelection.CommandCenterComponent.ProcessMajorUpdate();
                    }
                }
            }
        }

        private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            _Logger.Log("Detect phase complete. Checking database access if necessary.");
            // Detection is what decides New, Modify or Upgrade, so the type is taken from the
            // bootstrapper here rather than in the constructor.
            InstallationType = _Bootstrapper.InstallationType;
            // With the installation type now known, the defaults for a fresh installation can be
            // applied.
            PrepareDefaultSettings();

            _Logger.Log($"Setup is blocked: {IsSetupBlocked}.");
            _Logger.Log($"Prerequisite state: {Prerequisites.State}.");
            _Logger.Log($"Database blocker present: {ComponentSelection.AreDatabaseSetupBlockersPresent}.");

            _Logger.Log($"Installation type: {InstallationType}.");
            // Each server issue and each database issue found by the component selection is
            // written to the log, to explain why setup may be blocked.
            foreach (var (serverId, issue) in ComponentSelection.DatabaseServerIssues)
            {
                _Logger.Log($"Update blocker for server {serverId}: {issue}");
            }

            foreach (var (id, databaseServerId, issue) in ComponentSelection.DatabaseIssues)
            {
                _Logger.Log($"Update blocker for database {id} on server {databaseServerId}: {issue}");
            }

            // Only Install and Modify load path, component and layout state from the bootstrapper;
            // other actions keep what the constructor set.
            switch(_Bootstrapper.Action)
            {
                case LaunchAction.Install:
                case LaunchAction.Modify:
                    InstallationPath.LoadFromBootstrapper(_Bootstrapper);
                    ComponentSelection.LoadFromBootstrapper(_Bootstrapper, _Logger);
                    LayoutPath.LoadFromBootstrapper(_Bootstrapper);

                    // Expert mode is forced on when these services are selected or already
                    // present, so their settings stay visible to the user.
                    if (ComponentSelection.EdiAtEnergyService.IsSelected || ComponentSelection.EdiAtEnergyService.IsAlreadyInstalled ||
                        ComponentSelection.KeyManagementService.IsSelected || ComponentSelection.KeyManagementService.IsAlreadyInstalled)
                    {
                        IsExpertModeEnabled = true;
                    }
                    // The recall service forces expert mode only when the intranet role is not
                    // already installed.
                    if (!ComponentSelection.IntranetRoleComponent.IsAlreadyInstalled)
                    {
                        
                        if (ComponentSelection.RecallService.IsSelected || ComponentSelection.RecallService.IsAlreadyInstalled)
                        {
                            IsExpertModeEnabled = true;
                        }
                    }
                    // The Exchange connector follows the same rule: it forces expert mode only
                    // without an installed intranet role.
                    if (!ComponentSelection.IntranetRoleComponent.IsAlreadyInstalled)
                    {

                        if (ComponentSelection.ExchangeConnectorService.IsSelected || ComponentSelection.ExchangeConnectorService.IsAlreadyInstalled)
                        {
                            IsExpertModeEnabled = true;
                        }
                    }
                    break;
            }

            // The continuation runs whether or not the test task succeeds, and its body goes
            // through SynchronizedInvoke before raising DetectCompleted.
            ComponentSelection.TestDatabaseConnectionsForMajorUpgradeAsync()
                .ContinueWith(_ => SynchronizedInvoke(() =>
                                  {
                                      _Logger.Log($"Database test completed. Detection phase is now completed. Setup blockers are present: {IsSetupBlocked}");
                                      DetectCompleted?.Raise(this, EventArgs.Empty);

                                      // Pairs with StartAsyncOperation in OnDetectBegin and ends
                                      // the busy state that covered the whole detect phase.
                                      StopSuccessfulAsyncOperation();

                                      if (_Bootstrapper.Display != Display.Full)
                                      {
                                          // Without the full ui, our ui does not start automatically.
                                          // We need to handle the requested actions so we get a bas ui for 
                                          // progress display and user interaction (elevation, database password).
                                          // We will just directly execute the required command. No user interaction
                                          // required for uninstall and layout.
                                          switch (InstallerTask)
                                          {
                                              case InstallerTask.Uninstall:
                                                  // Uninstall needs no further input, so the handler
                                                  // returns right after starting it.
                                                  ProgressAndResult.Uninstall();
                                                  return;
                                              case InstallerTask.Layout:
                                                  ProgressAndResult.Layout(_Bootstrapper.LayoutDirectory);
                                                  break;

                                              default:
                                                  // For installation without the full UI, the
                                                  // selections loaded from the bootstrapper are
                                                  // validated and applied straight away; on failure
                                                  // the bundle stops with exit code 1603.
                                                  if (ValidateNewOrModify() == false)
                                                  {
                                                      _Logger.Log("The validation failed. Cannot install EvdaDor.");
                                                      _Bootstrapper.Stop(1603);
                                                  }

                                                  break;
                                          }
                                      }
                                  }));
        }

        private void OnDetectBegin(object sender, DetectBeginEventArgs e)
        {
            StartAsyncOperation();
        }

        /// <summary>
        /// Defaults apply only to a fresh installation. On a server OS, the intranet role, gateway
        /// role and web portal are preselected, and the command center is always selected. For
        /// example, a workstation OS ends up with only the command center selected.
        /// </summary>
        private void PrepareDefaultSettings()
        {
            if (InstallerTask == InstallerTask.Installation && InstallationType == InstallationType.New)
            {
                ComponentSelection.IntranetRoleComponent.IsSelected = OperatingSystemType == OperatingSystemType.Server;
                ComponentSelection.GatewayRoleComponent.IsSelected = OperatingSystemType == OperatingSystemType.Server;
                ComponentSelection.WebPortalComponent.IsSelected = OperatingSystemType == OperatingSystemType.Server;
                ComponentSelection.CommandCenterComponent.IsSelected = true;
            }
        }

        public override bool ShowEditItemDialog()
        {
            // Opens InstallerMainDialog as a non-modal window for this view model.
            return MailGatewayViewModelBase.ShowItemDialog(this, viewModel => new InstallerMainDialog(viewModel), isModal: false);
        }

        /// <summary>
        /// Returns true when the requested work was started or when nothing is left to do, and
        /// false when the user must correct something. New requires at least one component. Modify
        /// with nothing selected becomes an uninstall, and Modify with no change either stops or
        /// reports an error. Database components then need a valid server and credentials, and any
        /// exception becomes an error dialog returning false.
        /// </summary>
        public bool ValidateNewOrModify()
        {
            try
            {
                switch (InstallationType)
                {
                    case InstallationType.New:
                        if (ComponentSelection.NoComponentSelected)
                        {
                            HandleValidationError(Resources.InstallerViewModel_ValidateComponentSelection_NoComponentsSelectedHeadline,
                                                     Resources.InstallerViewModel_ValidateComponentSelection_NoComponentsSelectedMessage);
                            return false;
                        }

                        break;

                    case InstallationType.Modify:
                        if (ComponentSelection.NoComponentSelected)
                        {
                            // Without the full display there is nobody to ask, so the uninstall
                            // starts without confirmation; with it, the user must agree in the
                            // decision window.
                            if (DisplayMode != Display.Full || MailGatewayViewModelBase.ShowDecisionWindow(Resources.InstallerViewModel_ValidateComponentSelection_NoComponentsSelectedOnModifyHeadline,
                                                                                        Resources.InstallerViewModel_ValidateComponentSelection_NoComponentsSelectedOnModifyMessage,
                                                                                        Resources.InstallerViewModel_ValidateComponentSelection_NoComponentsSelectedOnModifyButtonText))
                            {
                                ProgressAndResult.Uninstall();
                                return true;
                            }
                            else
                            {
                                _Logger.Log("No components are selected.");
                                return false;
                            }
                        }
                        else if(ComponentSelection.IsAnyComponentAdded == false && ComponentSelection.IsAnyComponentRemoved == false)
                        {
                            // Silent or passive runs treat an unchanged Modify as success and end
                            // the bundle with exit code 0 instead of showing a dialog.
                            if (DisplayMode != Display.Full)
                            {
                                _Logger.Log("Nothing changed during setup type 'Modify'. Exiting.");
                                _Bootstrapper.Stop(0);
                                return true;
                            }

                            HandleValidationError(Resources.InstallerViewModel_ValidateNewOrModify_NoComponentsChangedHeading,
                                                     Resources.InstallerViewModel_ValidateNewOrModify_NoComponentsChangedMessage);
                            return false;
                        }

                        break;
                }

                // Database checks run for New and Modify alike, but only when an added component
                // needs a database.
                if (ComponentSelection.IsAnyComponentWithDatabaseAdded)
                {
                    if (ComponentSelection.NewDatabaseConfiguration.Location.ValidateDialog() == false)
                    {
                        _Logger.Log("SQL server selection did not validate. Aborting.");
                        return false;
                    }

                    if (ComponentSelection.NewDatabaseConfiguration.ValidateCredentials() == false)
                    {
                        _Logger.Log("SQL server credential validation did not validate. Aborting.");

                        HandleValidationError(Resources.InstallerViewModel_ValidateComponentSelection_MissingDatabaseCredentialsHeadline,
                                                 Resources.InstallerViewModel_ValidateComponentSelection_MissingDatabaseCredentialsMessage);
                        return false;
                    }
                }

                // The install starts only when no licence is needed or it has been accepted;
                // otherwise the method still returns true without starting anything.
                if (ComponentSelection.IsLicenseAgreementRequired == false || LicenseAgreement.Accepted)
                {
                    ProgressAndResult.Install(InstallationType, CreateInstallConfiguration());
                }

                return true;
            }
            catch (Exception ex)
            {
                return HandleUnexpectedValidationError(ex);
            }
        }

        /// <summary>
        /// InstallConfiguration is built from this view model at the moment install starts, so it
        /// reflects the current selections.
        /// </summary>
        private IInstallConfiguration CreateInstallConfiguration()
        {
            return new InstallConfiguration(this);
        }

        public override Task<bool> SaveDataAsync()
        {
            // Sign-out happens only if the finished operation asked for it; the task always
            // reports success.
            if (ProgressAndResult.IsSignOutRequired)
            {
                _OSService.SignOut();
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Upgrades skip the component and licence checks and are refused only when administrative
        /// credentials are still needed; otherwise the install starts with the current installation
        /// type.
        /// </summary>
        public bool ValidateUpgrade()
        {
            try
            {
                if (ComponentSelection.AreAdministrativeCredentialsNeeded)
                {
                    HandleValidationError(Resources.InstallerMainViewModel_ValidateUpgrade_AdministrativeCredentialsNeededHeadline,
                                          Resources.InstallerMainViewModel_ValidateUpgrade_AdministrativeCredentialsNeededMessage);
                    return false;
                }

                ProgressAndResult.Install(InstallationType, CreateInstallConfiguration());
                return true;
            }
            catch (Exception ex)
            {
                return HandleUnexpectedValidationError(ex);
            }
        }

        /// <summary>
        /// Shows the exception message inside the localized error text and always returns false, so
        /// callers can return its result directly.
        /// </summary>
        private bool HandleUnexpectedValidationError(Exception ex)
        {
            HandleValidationError(Resources.InstallerMainViewModel_UnexpectedValidationErrorHeadline, string.Format(Resources.InstallerMainViewModel_ValidateUpgrade_Text, ex.Message));
            return false;
        }

        /// <summary>
        /// Any exception thrown while starting the uninstall is turned into an error dialog and a
        /// false result.
        /// </summary>
        public bool ValidateUninstall()
        {
            try
            {
                ProgressAndResult.Uninstall();
                return true;
            }
            catch (Exception ex)
            {
                return HandleUnexpectedValidationError(ex);
            }
        }

        public bool TryCancel()
        {
            // Cancelling is refused while changes are being applied, so the bundle is never
            // stopped in the middle of an apply.
            if (ProgressAndResult.ApplyingState == ApplyingState.InProgress)
            {
                return false;
            }

            // A completed apply exits with Success; not started or failed exits with 1602.
            _Bootstrapper.Stop((int)(ProgressAndResult.ApplyingState == ApplyingState.Completed 
                                   ? ActionResult.Success
                                   : (ActionResult)1602));  // User cancelled.
            return true;
        }

        public void ProcessDialogLoaded()
        {
            // Called once the main dialog has loaded, so the splash screen stays up until the UI
            // can replace it.
            _Bootstrapper.CloseSplashScreen();
        }

        public bool ValidateLayout()
        {
            // The layout starts only if the chosen path passes the layout dialog's validation;
            // otherwise nothing happens and false is returned.
            if(LayoutPath.ValidateDialog() == false)
            {
                return false;
            }

            ProgressAndResult.Layout(LayoutPath.Path);
            return true;
        }
    }
}
