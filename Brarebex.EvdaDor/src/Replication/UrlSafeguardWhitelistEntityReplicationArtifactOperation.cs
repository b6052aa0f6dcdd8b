/*
 * Add or remove operations for whitelist entries. With false, the Obsolete attribute warns on use
 * but does not fail the build.
 */
using System;

namespace Brarebex.EvdaDor.Replication
{
    [Obsolete("Obsoleted in 15.2. Replaced by UrlSafeguardDomainReplicationArtifact.", false)]
    public enum UrlSafeguardWhitelistEntityReplicationArtifactOperation
    {
        None,
        Add,
        Remove
    }
}
