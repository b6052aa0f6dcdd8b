/*
 * Whether a package failed while being applied or while being acquired.
 */
namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public enum PackageFailureType
    {
        None,
        ApplyFailed,
        AcquireFailed
    }
}
