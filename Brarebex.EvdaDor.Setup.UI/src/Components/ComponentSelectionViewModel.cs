/*
 * Manages the setup UI's component selection step. It builds one registered sub-view model per
 * installable component and derives summary flags from their selection, decision and installed
 * state: whether nothing is selected, whether anything is added or removed, and whether a licence
 * agreement is needed. The constructor wires each component's PropertyChanged to re-raise those
 * flags, and wires each database component's admin-credential updates to rerun the major-upgrade
 * database tests. TestDatabaseConnectionsForMajorUpgradeAsync tests the installed database
 * components and then rebuilds two issue collections on the synchronized context; their change
 * events refresh the blocker flags. LoadFromBootstrapper applies command-line values to every
 * component and to the new-database configuration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Brarebex.Collections.Generic;
using Brarebex.EvdaDor.Setup.UI.Database;
using Brarebex.EvdaDor.Setup.UI.DatabaseUser;
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Settings;
using Brarebex.EvdaDor.UI.ViewModels;

using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Components
{
    public class ComponentSelectionViewModel : MailGatewayViewModelBase
    {
        /// <summary>
        /// Captured once from the bootstrapper in the constructor. IsLicenseAgreementRequired can
        /// only be true when this is Display.Full.
        /// </summary>
        private readonly Display _DisplayMode;
        private readonly IWindowsOSService _OSService;
        /// <summary>
        /// Only these three components carry a database configuration. Their Install decisions feed
        /// GetDatabaseComponentsToInstall, and their installed state decides which databases the
        /// upgrade test covers.
        /// </summary>
        public ComponentWithDatabaseViewModel IntranetRoleComponent { get; }
        public ComponentWithDatabaseViewModel GatewayRoleComponent { get; }
        public ComponentWithDatabaseViewModel WebPortalComponent { get; }
        public ComponentViewModel WebPortalV2Component { get; }
        public ComponentViewModel CommandCenterComponent { get; }
        /// <summary>
        /// WebApp, IdentityService and MessageTrackingService are built as ChildComponentViewModel
        /// with IntranetRoleComponent as parent. None of the summary flags reads them.
        /// </summary>
        public ComponentViewModel WebApp { get; }
        public ComponentViewModel IdentityService { get; }
        public ComponentViewModel KeyManagementService { get; }
        public ComponentViewModel EdiAtEnergyService { get; }
        public ComponentViewModel RecallService { get; }
        public ComponentViewModel ExchangeConnectorService { get; }
        public ComponentViewModel MessageTrackingService { get; }
        /// <summary>
        /// Receives GetDatabaseComponentsToInstall as a delegate, so it sees the current decisions
        /// whenever it enumerates them rather than a snapshot.
        /// </summary>
        public DatabaseConfigurationViewModel NewDatabaseConfiguration { get; }
        /// <summary>
        /// True only when none of these nine components is selected. The three child components are
        /// not consulted.
        /// </summary>
        public bool NoComponentSelected =>
            !IntranetRoleComponent.IsSelected
            && !GatewayRoleComponent.IsSelected
            && !WebPortalComponent.IsSelected
            && !WebPortalV2Component.IsSelected
            && !CommandCenterComponent.IsSelected
            && !KeyManagementService.IsSelected
            && !EdiAtEnergyService.IsSelected
            && !RecallService.IsSelected
            && !ExchangeConnectorService.IsSelected;


        /// <summary>
        /// Read from DatabaseServerIssues, so it changes only after
        /// TestDatabaseConnectionsForMajorUpgradeAsync replaces that collection.
        /// </summary>
        public bool AreAdministrativeCredentialsNeeded => DatabaseServerIssues.Any(e => e.BlockType == UpdateBlockType.AdminCredentialsRequired);

        /// <summary>
        /// Counts only an Install decision. An already installed component that stays installed
        /// does not make this true.
        /// </summary>
        public bool IsAnyComponentWithDatabaseAdded => IntranetRoleComponent.Decision == InstallationDecision.Install
                                                    || GatewayRoleComponent.Decision == InstallationDecision.Install
                                                    || WebPortalComponent.Decision == InstallationDecision.Install;

        public bool IsAnyComponentAdded => IntranetRoleComponent.Decision == InstallationDecision.Install
                                           || GatewayRoleComponent.Decision == InstallationDecision.Install
                                           || WebPortalComponent.Decision == InstallationDecision.Install
                                           || WebPortalV2Component.Decision == InstallationDecision.Install
                                           || CommandCenterComponent.Decision == InstallationDecision.Install
                                           || EdiAtEnergyService.Decision == InstallationDecision.Install
                                           || KeyManagementService.Decision == InstallationDecision.Install
                                           || RecallService.Decision == InstallationDecision.Install
                                           || ExchangeConnectorService.Decision == InstallationDecision.Install;

        /// <summary>
        /// Mirrors IsAnyComponentAdded for Uninstall decisions over the same nine components.
        /// </summary>
        public bool IsAnyComponentRemoved => IntranetRoleComponent.Decision == InstallationDecision.Uninstall
                                             || GatewayRoleComponent.Decision == InstallationDecision.Uninstall
                                             || WebPortalComponent.Decision == InstallationDecision.Uninstall
                                             || WebPortalV2Component.Decision == InstallationDecision.Uninstall
                                             || CommandCenterComponent.Decision == InstallationDecision.Uninstall
                                             || EdiAtEnergyService.Decision == InstallationDecision.Uninstall
                                             || KeyManagementService.Decision == InstallationDecision.Uninstall
                                             || RecallService.Decision == InstallationDecision.Uninstall
                                             || ExchangeConnectorService.Decision == InstallationDecision.Uninstall;

        public ComponentSelectionViewModel(ISettingsService settings, IWindowsOSService osService)
        {
            // Created first because the change handlers below subscribe to these collections, and
            // AreDatabaseSetupBlockersPresent reads both.
            DatabaseServerIssues = new ObservableCollection<DatabaseServerIssue>();
            DatabaseIssues = new ObservableCollection<DatabaseIssue>();

            _OSService = osService;

            // Each database component gets its existing-installation data, a lambda yielding its
            // single database, a name string, a package id, a feature id and a legacy package id.
            // WebPortal passes no feature id and uses the legacy web portal package instead of the
            // legacy core setup.
            IntranetRoleComponent = RegisterSubViewModel(new ComponentWithDatabaseViewModel(settings.ExistingInstallation.IntranetRole, () => new[] { ComponentDatabase.IntranetRole }, settings, "EvdaDorIntranetRole", SetupPackageIdentifier.IntranetRole, CoreServiceFeatureId.IntranetRole, SetupPackageIdentifier.LegacyCoreSetup));
            GatewayRoleComponent = RegisterSubViewModel(new ComponentWithDatabaseViewModel(settings.ExistingInstallation.GatewayRole, () => new[] { ComponentDatabase.GatewayRole }, settings, "EvdaDorGatewayRole", SetupPackageIdentifier.GatewayRole, CoreServiceFeatureId.GatewayRole, SetupPackageIdentifier.LegacyCoreSetup));
            WebPortalComponent = RegisterSubViewModel(new ComponentWithDatabaseViewModel(settings.ExistingInstallation.WebPortal, () => new[] { ComponentDatabase.WebPortal }, settings, "EvdaDorWebPortal", SetupPackageIdentifier.WebPortal, null, SetupPackageIdentifier.LegacyWebPortalSetup));
            WebPortalV2Component = RegisterSubViewModel(new ComponentViewModel(SetupPackageIdentifier.WebPortalV2, null, settings.Bootstrapper, settings.Logger));
            CommandCenterComponent = RegisterSubViewModel(new ComponentViewModel(SetupPackageIdentifier.CommandCenter, CoreServiceFeatureId.ManagementConsole, settings.Bootstrapper, settings.Logger));
            // The child components take IntranetRoleComponent as their parent, so they must be
            // created after it.
            IdentityService = RegisterSubViewModel(new ChildComponentViewModel(SetupPackageIdentifier.IdentityService, null, IntranetRoleComponent, settings.Bootstrapper, settings.Logger));
            KeyManagementService = RegisterSubViewModel(new ComponentViewModel(SetupPackageIdentifier.KeyManagement, null, settings.Bootstrapper, settings.Logger));
            EdiAtEnergyService = RegisterSubViewModel(new ComponentViewModel(SetupPackageIdentifier.EdiAtEnergy, null, settings.Bootstrapper, settings.Logger));
            RecallService = RegisterSubViewModel(new ComponentViewModel(SetupPackageIdentifier.RecallService, null, settings.Bootstrapper, settings.Logger));
            ExchangeConnectorService = RegisterSubViewModel(new ComponentViewModel(SetupPackageIdentifier.ExchangeConnectorService, null, settings.Bootstrapper, settings.Logger));
            MessageTrackingService = RegisterSubViewModel(new ChildComponentViewModel(SetupPackageIdentifier.MessageTrackingService, null, IntranetRoleComponent, settings.Bootstrapper, settings.Logger));
            WebApp = RegisterSubViewModel(new ChildComponentViewModel(SetupPackageIdentifier.IntranetRoleWebAppContent, null, IntranetRoleComponent, settings.Bootstrapper, settings.Logger));

            NewDatabaseConfiguration = RegisterSubViewModel(new DatabaseConfigurationViewModel(GetDatabaseComponentsToInstall, settings));

            _DisplayMode = settings.Bootstrapper.Display;

            // Captured by the closure below. It stays false until the bootstrapper raises
            // DetectComplete, so decision changes made while detection fills in existing state do
            // not deselect EdiAtEnergyService.
            var detectComplete = false;

            settings.Bootstrapper.DetectComplete += (_, _) =>
            {
                detectComplete = true;
            };

            // Replace on either collection raises CollectionChanged, which re-announces the
            // credential and blocker flags so bound UI reevaluates them.
            DatabaseServerIssues.CollectionChanged += (_, _) =>
            {
                settings.Logger.Log($"Database server issues were updated. Propagating changes (Database blockers present: {AreDatabaseSetupBlockersPresent}).");
                OnPropertyChanged(() => AreAdministrativeCredentialsNeeded);
                OnPropertyChanged(() => DatabaseServerIssues);
                OnPropertyChanged(() => AreDatabaseSetupBlockersPresent);
            };

            DatabaseIssues.CollectionChanged += (_, _) =>
            {
                settings.Logger.Log($"Database issues were updated. Propagating changes (Database blockers present: {AreDatabaseSetupBlockersPresent}).");
                OnPropertyChanged(() => AreAdministrativeCredentialsNeeded);
                OnPropertyChanged(() => DatabaseServerIssues);
                OnPropertyChanged(() => AreDatabaseSetupBlockersPresent);
                settings.Logger.Log("Propagation completed.");
            };

            // After detection, setting the gateway decision to StayUninstalled or Uninstall forces
            // EdiAtEnergyService off. For example, if the user removes an installed gateway role,
            // the Edi@Energy selection is cleared. Any other decision leaves it alone.
            GatewayRoleComponent.PropertyChanged += (_, e) =>
            {
                if (!detectComplete)
                {
                    return;
                }

                if (e.PropertyName == nameof(ComponentViewModel.Decision)
                    && GatewayRoleComponent.Decision is InstallationDecision.StayUninstalled or InstallationDecision.Uninstall)
                {
                    EdiAtEnergyService.IsSelected = false;
                }
            };

            // One shared handler re-raises the summary flags for each of the nine top-level
            // components.
            IntranetRoleComponent.PropertyChanged += ComponentViewModel_PropertyChanged;
            GatewayRoleComponent.PropertyChanged += ComponentViewModel_PropertyChanged;
            WebPortalComponent.PropertyChanged += ComponentViewModel_PropertyChanged;
            WebPortalV2Component.PropertyChanged += ComponentViewModel_PropertyChanged;
            CommandCenterComponent.PropertyChanged += ComponentViewModel_PropertyChanged;
            EdiAtEnergyService.PropertyChanged += ComponentViewModel_PropertyChanged;
            KeyManagementService.PropertyChanged += ComponentViewModel_PropertyChanged;
            RecallService.PropertyChanged += ComponentViewModel_PropertyChanged;
            ExchangeConnectorService.PropertyChanged += ComponentViewModel_PropertyChanged;

            // A credential update on any of the three database components reruns the test for all
            // installed database components, not only the one whose credentials changed. The
            // returned task is not awaited.
            IntranetRoleComponent.DatabaseConfiguration.Credentials.AdminUser.CredentialsUpdated += (_, _) =>
            {
                TestDatabaseConnectionsForMajorUpgradeAsync();
            };

            GatewayRoleComponent.DatabaseConfiguration.Credentials.AdminUser.CredentialsUpdated += (_, _) =>
            {
                TestDatabaseConnectionsForMajorUpgradeAsync();
            };

            WebPortalComponent.DatabaseConfiguration.Credentials.AdminUser.CredentialsUpdated += (_, _) =>
            {
                TestDatabaseConnectionsForMajorUpgradeAsync();
            };
        }

        /// <summary>
        /// Lazy iterator yielding gateway, intranet and then web portal databases for components
        /// whose decision is Install. It is re-evaluated on every enumeration and yields nothing
        /// when none is being installed.
        /// </summary>
        private IEnumerable<ComponentDatabase> GetDatabaseComponentsToInstall()
        {
            if (GatewayRoleComponent.Decision == InstallationDecision.Install)
            {
                yield return ComponentDatabase.GatewayRole;
            }

            if (IntranetRoleComponent.Decision == InstallationDecision.Install)
            {
                yield return ComponentDatabase.IntranetRole;
            }

            if (WebPortalComponent.Decision == InstallationDecision.Install)
            {
                yield return ComponentDatabase.WebPortal;
            }
        }

        /// <summary>
        /// Requires full display mode, none of the nine components already installed, and at least
        /// one of them selected. For example, adding WebPortal when GatewayRole is already
        /// installed gives false, so only fresh installs show the agreement.
        /// </summary>
        public bool IsLicenseAgreementRequired =>
            _DisplayMode == Display.Full
            && !IntranetRoleComponent.IsAlreadyInstalled
            && !GatewayRoleComponent.IsAlreadyInstalled
            && !WebPortalComponent.IsAlreadyInstalled
            && !WebPortalV2Component.IsAlreadyInstalled
            && !CommandCenterComponent.IsAlreadyInstalled
            && !EdiAtEnergyService.IsAlreadyInstalled
            && !KeyManagementService.IsAlreadyInstalled
            && !RecallService.IsAlreadyInstalled
            && !ExchangeConnectorService.IsAlreadyInstalled
            && (IntranetRoleComponent.IsSelected
                || GatewayRoleComponent.IsSelected
                || WebPortalComponent.IsSelected
                || WebPortalV2Component.IsSelected
                || CommandCenterComponent.IsSelected
                || EdiAtEnergyService.IsSelected
                || KeyManagementService.IsSelected
                || RecallService.IsSelected
                || ExchangeConnectorService.IsSelected);

        /// <summary>
        /// Only IsSelected and a property named AreAdministrativeCredentialsNeeded on the sender
        /// trigger a refresh. Any other name, Decision included, is ignored here.
        /// </summary>
        private void ComponentViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(AreAdministrativeCredentialsNeeded):
                case nameof(ComponentViewModel.IsSelected):
                    OnPropertyChanged(() => NoComponentSelected);
                    OnPropertyChanged(() => IsAnyComponentWithDatabaseAdded);
                    OnPropertyChanged(() => IsAnyComponentAdded);
                    OnPropertyChanged(() => IsAnyComponentRemoved);
                    OnPropertyChanged(() => AreAdministrativeCredentialsNeeded);
                    OnPropertyChanged(() => IsLicenseAgreementRequired);
                    break;
            }
        }

        /// <summary>
        /// Tests admin credentials of installed database components concurrently. It then splits
        /// the resulting update blocks into server-level issues and oversized-Express database
        /// issues.
        /// </summary>
        public async Task TestDatabaseConnectionsForMajorUpgradeAsync()
        {
            // Skips components that are not installed or have no SQL server name. If none qualify,
            // both collections are replaced with empty sequences.
            var databases = new[] { GatewayRoleComponent, IntranetRoleComponent, WebPortalComponent }
                .Where(e => e.IsAlreadyInstalled && !string.IsNullOrEmpty(e.DatabaseConfiguration.Location.SqlServerName))
                .Select(e => new DatabaseIssueViewModel(e.DatabaseConfiguration))
                .ToList();

            await Task.WhenAll(databases.Select(e => e.TestAdminCredentialsForMajorUpgradeAsync()));

            // The tests finish off the caller's context, so the collection updates, and the change
            // handlers they fire, are run through SynchronizedInvoke.
            SynchronizedInvoke(() =>
            {
                // Groups blocks by server name and block type. For example, the gateway and
                // intranet databases on one server both reporting AdminCredentialsRequired become
                // one DatabaseServerIssue holding both models. SqlExpressDatabaseTooBig and None
                // are dropped here.
                DatabaseServerIssues.Replace(databases.SelectMany(e => e.UpdateBlocks, (model, testResult) => (model, testResult))
                                                      .GroupBy(e => (e.model.DatabaseConfiguration.Location.SqlServerName, e.testResult.UpdateBlock),
                                                               tuple => tuple.model)
                                                      .Select(e => new DatabaseServerIssue(e.Key.SqlServerName, e.Key.UpdateBlock, e))
                                                      .Where(e => e.BlockType != UpdateBlockType.SqlExpressDatabaseTooBig && e.BlockType != UpdateBlockType.None));

                // Flattens each block into a tuple of its Item1, server name and block. Distinct
                // removes repeats, for example when two components report the same tuple. Only
                // SqlExpressDatabaseTooBig entries are kept.
                DatabaseIssues.Replace(databases.SelectMany(e => e.UpdateBlocks, (model, testResult) => (testResult.Item1, model.DatabaseConfiguration.Location.SqlServerName, testResult.UpdateBlock))
                                                .Distinct()
                                                .Select(e => new DatabaseIssue(e.Item1, e.SqlServerName, e.UpdateBlock))
                                                .Where(e => e.BlockType == UpdateBlockType.SqlExpressDatabaseTooBig));
            });
        }

        /// <summary>
        /// Replaced wholesale by TestDatabaseConnectionsForMajorUpgradeAsync. It never contains
        /// None or SqlExpressDatabaseTooBig entries.
        /// </summary>
        public ObservableCollection<DatabaseServerIssue> DatabaseServerIssues { get; }

        /// <summary>
        /// Holds only SqlExpressDatabaseTooBig entries. Any entry here makes
        /// AreDatabaseSetupBlockersPresent true.
        /// </summary>
        public ObservableCollection<DatabaseIssue> DatabaseIssues { get; }

        /// <summary>
        /// Missing admin credentials or any oversized Express database block database setup. Other
        /// server block types are listed but do not block.
        /// </summary>
        public bool AreDatabaseSetupBlockersPresent =>
            DatabaseServerIssues.Any(e => e.BlockType == UpdateBlockType.AdminCredentialsRequired
                                          || e.BlockType == UpdateBlockType.SqlExpressDatabaseTooBig)
            || DatabaseIssues.Any();

        /// <summary>
        /// Throws on a null bootstrapper; the logger is passed through unchecked. Some calls pass a
        /// second name, IntranetRole for the child components and also for RecallService and
        /// ExchangeConnectorService, and ManagementConsole for CommandCenter.
        /// </summary>
        public void LoadFromBootstrapper(IBootstrapper bootstrapper, ILogger logger)
        {
            if (bootstrapper == null)
            {
                throw new ArgumentNullException(nameof(bootstrapper));
            }

            IntranetRoleComponent.LoadFromCommandLine(bootstrapper, logger, "IntranetRole");
            GatewayRoleComponent.LoadFromCommandLine(bootstrapper, logger, "GatewayRole");
            CommandCenterComponent.LoadFromCommandLine(bootstrapper, logger, "CommandCenter", "ManagementConsole");
            WebPortalComponent.LoadFromCommandLine(bootstrapper, logger, "WebPortal");
            WebPortalV2Component.LoadFromCommandLine(bootstrapper, logger, "WebPortalV2");
            WebApp.LoadFromCommandLine(bootstrapper, logger, "WebApp", "IntranetRole");
            IdentityService.LoadFromCommandLine(bootstrapper, logger, "IdentityService", "IntranetRole");
            MessageTrackingService.LoadFromCommandLine(bootstrapper, logger, "MessageTrackingService", "IntranetRole");
            KeyManagementService.LoadFromCommandLine(bootstrapper, logger, "KeyManagementService");
            EdiAtEnergyService.LoadFromCommandLine(bootstrapper, logger, "Edi@EnergyService");
            RecallService.LoadFromCommandLine(bootstrapper, logger, "RecallService", "IntranetRole");
            ExchangeConnectorService.LoadFromCommandLine(bootstrapper, logger, "ExchangeConnectorService", "IntranetRole");
            // The new-database configuration loads last, after every component has read its
            // command-line values.
            NewDatabaseConfiguration.LoadFromBootstrapper(bootstrapper);
        }
    }
}
