namespace Brarebex.EvdaDor.Setup.UI.Settings
{
    /// <summary>
    /// The kind of a package in the bundle.
    /// </summary>
    public enum PackageType
    {
        None,
        Exe,
        Msi,
        Msp,
        Msu,
        Bundle
    }
}
