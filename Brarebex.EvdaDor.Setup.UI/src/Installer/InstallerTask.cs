/*
 * Tasks the installer can run; None is the default value.
 */
namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public enum InstallerTask
    {
        None,
        Installation,
        Uninstall,
        Layout,
        Help,
    }
}
