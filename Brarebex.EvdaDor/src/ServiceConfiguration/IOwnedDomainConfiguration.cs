/*
 * Owned domain settings: its name and its DKIM domain and DKIM name.
 */
namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public interface IOwnedDomainConfiguration
    {
        string Name { get; }

        string DkimDomain { get; }

        string DkimName { get; }
    }
}
