/*
 * Distinguishes client and server operating systems; None is the default.
 */
namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public enum OperatingSystemType
    {
        None,
        Client,
        Server
    }
}
