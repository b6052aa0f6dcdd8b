/*
 * Adapts a component's selection to the installer's feature model: a selected component maps to
 * Local, a deselected one to Absent.
 */
using Brarebex.EvdaDor.Setup.UI.Installer;
using Brarebex.EvdaDor.Setup.UI.Settings;
using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Components
{
    public class ComponentViewModel : ComponentViewModelBase, IFeature
    {
        public ComponentViewModel(SetupPackageIdentifier setupPackageId, CoreServiceFeatureId? legacyFeatureName, IBootstrapper bootstrapper, ILogger logger) : base(setupPackageId, legacyFeatureName, bootstrapper, logger)
        {
        }

        #region Implementation of IFeature

        /// <summary>
        /// Depends only on IsSelected, so an installed but deselected component maps to Absent.
        /// </summary>
        FeatureState IFeature.DesiredState => IsSelected ? FeatureState.Local : FeatureState.Absent;

        #endregion
    }
}
