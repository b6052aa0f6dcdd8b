/*
 * Replication priorities. Critical is -10, below None at 0, so an ascending numeric sort lists it
 * first.
 */
namespace Brarebex.EvdaDor.Replication
{
    public enum ReplicationPriority
    {
        Critical = -10,
        None = 0,
        High = 1,
        AboveNormal = 2,
        Normal = 3,
        BelowNormal = 4,
        Low = 5
    }
}
