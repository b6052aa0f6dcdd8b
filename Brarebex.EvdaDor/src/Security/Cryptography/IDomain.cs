/*
 * A domain with a read-only Id and a settable tenant id and name.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public interface IDomain
    {
        int Id { get; }

        int TenantId { get; set; }

        string Name { get; set; }
    }
}
