/*
 * Marks a URL Safeguard domain as allowed or blocked, with None at zero.
 */
namespace Brarebex.EvdaDor.Replication
{
    public enum UrlSafeguardDomainType
    {
        None = 0,
        Allow = 1,
        Block = 2
    }
}
