/*
 * Why a replication runs: a new partner or a configuration sync.
 */
namespace Brarebex.EvdaDor.Replication
{
    public enum ReplicationReason
    {
        None,
        NewPartner,
        ConfigurationSync
    }
}
