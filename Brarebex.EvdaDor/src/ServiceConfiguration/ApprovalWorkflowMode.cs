/*
 * Approval workflow mode: None, or enabled with an optional or a mandatory reason.
 */
namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public enum ApprovalWorkflowMode
    {
        None = 0,
        EnabledWithOptionalReason = 1,
        EnabledWithMandatoryReason = 2
    }
}
