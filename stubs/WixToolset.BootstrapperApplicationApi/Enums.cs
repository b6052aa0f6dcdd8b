// Plain stand-in for the WiX Burn engine's bootstrapper application API: the values the engine and the
// bootstrapper application exchange (see Engine.cs).
namespace WixToolset.BootstrapperApplicationApi
{
    /// <summary>
    /// What the bundle was started to do.
    /// </summary>
    public enum LaunchAction
    {
        Unknown,
        Help,
        Layout,
        Uninstall,
        Install,
        Modify
    }

    /// <summary>
    /// How much user interface the bundle was asked to show.
    /// </summary>
    public enum Display
    {
        Unknown,
        Embedded,
        Quiet,
        Passive,
        Full
    }

    /// <summary>
    /// Why the bundle was started again after a restart or from the control panel.
    /// </summary>
    public enum ResumeType
    {
        None
    }

    /// <summary>
    /// The state a plan asks for a package or related bundle.
    /// </summary>
    public enum RequestState
    {
        None,
        ForceAbsent,
        Absent,
        Present
    }

    public enum PackageState
    {
        Unknown,
        Absent,
        Present
    }

    public enum FeatureState
    {
        Unknown,
        Absent,
        Local
    }

    /// <summary>
    /// How a related bundle relates to this one.
    /// </summary>
    public enum RelationType
    {
        None,
        Detect,
        Upgrade
    }

    /// <summary>
    /// What installing an MSI package does to a related product.
    /// </summary>
    public enum RelatedOperation
    {
        None,
        Downgrade,
        MajorUpgrade
    }

    public enum ApplyRestart
    {
        None,
        RestartRequired,
        RestartInitiated
    }

    public enum LogLevel
    {
        Standard,
        Verbose
    }

    public enum ErrorType
    {
        Unknown,
        HttpServerAuthentication,
        HttpProxyAuthentication
    }

    /// <summary>
    /// The answer to an error, numbered like the buttons of a Windows message box.
    /// </summary>
    public enum Result
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
        TryAgain = 10
    }

    /// <summary>
    /// Where a payload is acquired from.
    /// </summary>
    public enum CacheResolveOperation
    {
        None,
        Local,
        Download,
        Container
    }

    /// <summary>
    /// Which files of an MSI package are overwritten.
    /// </summary>
    public enum BOOTSTRAPPER_MSI_FILE_VERSIONING
    {
        Older,
        Equal
    }

    public enum BOOTSTRAPPER_EXECUTEPACKAGECOMPLETE_ACTION
    {
        None,
        Retry
    }

    public enum BOOTSTRAPPER_APPLYCOMPLETE_ACTION
    {
        None,
        Restart
    }
}
