using WixToolset.BootstrapperApplicationApi;

namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// A part of the product as the plan sees it: installed locally or absent.
    /// </summary>
    public interface IFeature
    {
        FeatureState DesiredState { get; }
    }
}
