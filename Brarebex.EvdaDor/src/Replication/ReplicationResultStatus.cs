/*
 * States of a replication result: in progress, finished, failed or not ready.
 */
namespace Brarebex.EvdaDor.Replication
{
    public enum ReplicationResultStatus
    {
        None,
        InProgress,
        Finished,
        Failed,
        NotReady
    }
}
