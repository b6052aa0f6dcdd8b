/*
 * Kinds of installation run: new, modify or upgrade; None is the default.
 */
namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public enum InstallationType
    {
        None,
        New,
        Modify,
        Upgrade
    }
}
