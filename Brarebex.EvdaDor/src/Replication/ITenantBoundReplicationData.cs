/*
 * Exposes the integer id of the tenant that replication data is bound to.
 */
namespace Brarebex.EvdaDor.Replication
{
    public interface ITenantBoundReplicationData
    {
        int TenantId { get; }
    }
}
