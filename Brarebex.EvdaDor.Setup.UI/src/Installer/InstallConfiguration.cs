/*
 * Exposes the installer's current choices through IInstallConfiguration by reading them from the
 * main view model's component selection and installation path. Nothing is cached: each property
 * access reads the view model again, so its result follows later changes to the selection.
 */
using System;
using Brarebex.EvdaDor.Setup.UI.Settings;

namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    internal class InstallConfiguration : IInstallConfiguration
    {
        private readonly InstallerMainViewModel _MainViewModel;

        public InstallConfiguration(InstallerMainViewModel mainViewModel)
        {
            _MainViewModel = mainViewModel ?? throw new System.ArgumentNullException(nameof(mainViewModel));
        }

        public IFeature CommandCenter => _MainViewModel.ComponentSelection.CommandCenterComponent;

        public IFeature WebApp => _MainViewModel.ComponentSelection.WebApp;

        public IFeature IdentityService => _MainViewModel.ComponentSelection.IdentityService;

        public IFeature MessageTrackingService => _MainViewModel.ComponentSelection.MessageTrackingService;
        public IFeature KeyManagement => _MainViewModel.ComponentSelection.KeyManagementService;

        public IFeature EdiAtEnergy => _MainViewModel.ComponentSelection.EdiAtEnergyService;

        public IFeature RecallService => _MainViewModel.ComponentSelection.RecallService;
        public IFeature ExchangeConnectorService => _MainViewModel.ComponentSelection.ExchangeConnectorService;

        /// <summary>
        /// Each database role is combined with NewDatabaseConfiguration through MergeWith on every
        /// read, so the result carries the database settings as they are at that moment.
        /// </summary>
        public IDatabaseFeature IntranetRole => _MainViewModel.ComponentSelection.IntranetRoleComponent.MergeWith(_MainViewModel.ComponentSelection.NewDatabaseConfiguration);

        public IDatabaseFeature GatewayRole => _MainViewModel.ComponentSelection.GatewayRoleComponent.MergeWith(_MainViewModel.ComponentSelection.NewDatabaseConfiguration);
        public IDatabaseFeature WebPortal => _MainViewModel.ComponentSelection.WebPortalComponent.MergeWith(_MainViewModel.ComponentSelection.NewDatabaseConfiguration);
        public IFeature WebPortalV2 => _MainViewModel.ComponentSelection.WebPortalV2Component;

        /// <summary>
        /// Returns whatever SavePath yields when the property is read, and the call runs again on
        /// every access.
        /// </summary>
        public string InstallationPath => _MainViewModel.InstallationPath.SavePath();
    }
}
