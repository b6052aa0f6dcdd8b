/*
 * States of applying the install plan, including planning failure and reboot-required failure.
 */
namespace Brarebex.EvdaDor.Setup.UI.Installer
{
    public enum ApplyingState
    {
        None,
        InProgress,
        Completed,
        PlanningFailed,
        ApplyFailedRebootRequired
    }
}
