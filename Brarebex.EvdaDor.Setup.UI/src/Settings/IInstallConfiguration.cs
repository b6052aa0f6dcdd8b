namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// What the user chose to install, read by the planning of packages and features.
    /// </summary>
    public interface IInstallConfiguration
    {
        IFeature CommandCenter { get; }
        IFeature WebApp { get; }
        IFeature IdentityService { get; }
        IFeature MessageTrackingService { get; }
        IFeature KeyManagement { get; }
        IFeature EdiAtEnergy { get; }
        IFeature RecallService { get; }
        IFeature ExchangeConnectorService { get; }
        IDatabaseFeature IntranetRole { get; }
        IDatabaseFeature GatewayRole { get; }
        IDatabaseFeature WebPortal { get; }
        IFeature WebPortalV2 { get; }
        string InstallationPath { get; }
    }
}
