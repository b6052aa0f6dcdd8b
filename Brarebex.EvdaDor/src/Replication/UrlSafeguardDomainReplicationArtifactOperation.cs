/*
 * Whether a URL Safeguard domain replication artifact adds or removes a domain.
 */
namespace Brarebex.EvdaDor.Replication
{
    public enum UrlSafeguardDomainReplicationArtifactOperation
    {
        None,
        Add,
        Remove
    }
}
