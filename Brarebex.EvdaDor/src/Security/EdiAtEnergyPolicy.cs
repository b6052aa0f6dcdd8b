/*
 * Policy for EdiAtEnergy mails: record, block, or reroute on violation.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum EdiAtEnergyPolicy
    {
        None,
        Record,
        BlockOnPolicyViolation,
        RerouteToClearingMailboxOnViolation
    }
}
