using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Brarebex.EvdaDor.UI;
using Brarebex.EvdaDor.Setup.UI.Database;
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Settings;
using WixToolset.BootstrapperApplicationApi;
using WixToolset.Dtf.WindowsInstaller;

namespace Brarebex.EvdaDor.Setup.UI.Components
{
    /// <summary>
    /// A component that also owns a database configuration: server location, database name, and
    /// admin and runtime credentials.
    /// </summary>
    public class ComponentWithDatabaseViewModel : ComponentViewModelBase
    {
        private readonly SetupPackageIdentifier? _LegacyPackageId;

        public DatabaseConfigurationViewModel DatabaseConfiguration { get; }

        /// <summary>
        /// Admin credentials are only asked for while the component is selected and its current
        /// admin user is not yet valid.
        /// </summary>
        public bool AreAdministrativeCredentialsNeeded => IsSelected && !DatabaseConfiguration.Credentials.AdminUser.AreAdministrativeCredentialsValid;

        public ComponentWithDatabaseViewModel(ExistingDatabaseConfiguration existingDatabaseConfiguration, Func<IEnumerable<ComponentDatabase>> componentDatabase, ISettingsService settings, string defaultDatabaseName, SetupPackageIdentifier setupPackageId, CoreServiceFeatureId? legacyFeatureName, SetupPackageIdentifier? legacyPackageId = null) : base(setupPackageId, legacyFeatureName, settings.Bootstrapper, settings.Logger)
        {
            if (defaultDatabaseName == null)
            {
                throw new ArgumentNullException(nameof(defaultDatabaseName));
            }

            _LegacyPackageId = legacyPackageId;

            DatabaseConfiguration = RegisterSubViewModel(new DatabaseConfigurationViewModel(existingDatabaseConfiguration, componentDatabase, settings, defaultDatabaseName));
            // AreAdministrativeCredentialsNeeded is derived from the admin user, so every change
            // there must re-raise it for bindings.
            DatabaseConfiguration.Credentials.AdminUser.PropertyChanged += (_, _) => OnPropertyChanged(() => AreAdministrativeCredentialsNeeded);
        }

        /// <summary>
        /// Pairs this component with a newly entered configuration. The feature picks the existing
        /// or the new one per property.
        /// </summary>
        public IDatabaseFeature MergeWith(DatabaseConfigurationViewModel newDatabaseConfiguration)
        {
            return new DatabaseFeature(this, newDatabaseConfiguration);
        }

        /// <summary>
        /// The base call already marks the component when the upgrade is for its own package. What
        /// follows handles only the legacy package id.
        /// </summary>
        protected override void BootstrapperOnMajorUpgradeDetected(object sender, MajorUpgradeDetectedEventArgs e)
        {
            base.BootstrapperOnMajorUpgradeDetected(sender, e);
            Logger.Log($"Processing major upgrade detection for {SetupPackageId} (legacy package id {_LegacyPackageId} feature {LegacyFeatureName}. Detected upgrade for {e.PackageId}.", nameof(BootstrapperOnMajorUpgradeDetected));

            // We often have the case that two MSI packages come with the same product but upgrade codes. One package is the original package 
            // (particularly "Core Setup") and the other an additional cleanup (looking at the "{Component}Setup" packages)
            // Both packages install the same feature. If only the legacy cleanup package is installed, WiX issues a major upgrade event for all 
            // installed packages/features and the the new package which will be installed not from scratch, but because of that upgrade.
            if (_LegacyPackageId.HasValue && _LegacyPackageId == e.PackageId)
            {
                // Even if we have a package match, that package might only contain the cleanup routine for the feature, but not the feature itself.
                // if that's the case, ignore the upgrade detected by the package
                if (LegacyFeatureName != null && !e.InstalledFeatures.Contains(LegacyFeatureName))
                {
                    Logger.Log($"The upgrade event was for this package, but the feature {LegacyFeatureName} was not found in list of installed features ({e.InstalledFeatures.Join(", ")}).", nameof(BootstrapperOnMajorUpgradeDetected));
                    return;
                }

                // Even if the package and feature were found, check whether the detected package is the old cleanup package and ignore it.
                ProductInstallation legacyCleanupPackage = ProductInstallation.GetProducts(e.ProductCode, null, UserContexts.Machine).FirstOrDefault(p => p.ProductName.Contains("Cleanup", StringComparison.OrdinalIgnoreCase));
                if (legacyCleanupPackage != null)
                {
                    Logger.Log($"Found only an old clean-up package for {SetupPackageId} (legacy package id {_LegacyPackageId} feature {LegacyFeatureName}): {legacyCleanupPackage.ProductName} {legacyCleanupPackage.ProductVersion}. Ignoring it.", nameof(BootstrapperOnMajorUpgradeDetected));
                    return;
                }

                Logger.Log($"The upgrade event was for this component. Marking it for upgrade.", nameof(BootstrapperOnMajorUpgradeDetected));
                MarkForInstallation();
            }
        }

        /// <summary>
        /// Selection is loaded first and the database settings after it. The database settings load
        /// even if the component ends up deselected.
        /// </summary>
        public override void LoadFromCommandLine(IBootstrapper bootstrapper, ILogger logger, string parameterName, string relatedParameterName = null)
        {
            base.LoadFromCommandLine(bootstrapper, logger, parameterName, relatedParameterName);
            DatabaseConfiguration.LoadFromCommandLine(bootstrapper, logger);
        }

        /// <summary>
        /// Reads current state on every access. Installed components use their existing
        /// configuration and new ones use the new configuration. Unselected components yield null
        /// credentials and server.
        /// </summary>
        private class DatabaseFeature : IDatabaseFeature
        {
            private readonly ComponentWithDatabaseViewModel _Source;
            private readonly DatabaseConfigurationViewModel _NewConfiguration;

            public DatabaseFeature(ComponentWithDatabaseViewModel source, DatabaseConfigurationViewModel newConfiguration)
            {
                _Source = source ?? throw new ArgumentNullException(nameof(source));
                _NewConfiguration = newConfiguration ?? throw new ArgumentNullException(nameof(newConfiguration));
            }

            #region Implementation of IDatabaseFeature

            public FeatureState DesiredState => _Source.IsSelected ? FeatureState.Local : FeatureState.Absent;

            public DatabaseUser.Credential SetupCredential => _Source.IsSelected ? _Source.IsAlreadyInstalled ? _Source.DatabaseConfiguration.Credentials.AdminUser.SaveToModel() : _NewConfiguration.Credentials.AdminUser.SaveToModel() : null;

            public DatabaseUser.Credential RuntimeCredential => _Source.IsSelected ? _Source.IsAlreadyInstalled ? _Source.DatabaseConfiguration.Credentials.RuntimeUser.SaveToModel() : _NewConfiguration.Credentials.RuntimeUser.SaveToModel() : null;

            /// <summary>
            /// Always the existing configuration's name, even for new or unselected components.
            /// </summary>
            public string DatabaseName => _Source.DatabaseConfiguration.DatabaseName;

            public string SqlServerWithInstance => _Source.IsSelected ? _Source.IsAlreadyInstalled ? _Source.DatabaseConfiguration.Location.SaveToModel().SqlServer : _NewConfiguration.Location.SaveToModel().SqlServer : null;

            #endregion
        }
    }

}
