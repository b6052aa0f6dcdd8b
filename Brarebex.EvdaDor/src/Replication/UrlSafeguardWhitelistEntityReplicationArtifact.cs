using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Updates an <see cref="UrlSafeguardDomainType.Allowlist"/> or <see cref="UrlSafeguardDomainType.Blocklist"/> entry.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)]
    [Obsolete("Obsoleted in 15.2. Replaced by UrlSafeguardDomainReplicationArtifact.")]
    public sealed class UrlSafeguardWhitelistEntityReplicationArtifact : ReplicationArtifact.TenantBound
    {
        /// <summary>
        /// Performed operation.
        /// </summary>
        public UrlSafeguardWhitelistEntityReplicationArtifactOperation Operation { get; }

        /// <summary>
        /// Domain of the entry.
        /// </summary>
        public string Domain { get; }

        /// <inheritdoc />
        public UrlSafeguardWhitelistEntityReplicationArtifact(UrlSafeguardWhitelistEntityReplicationArtifactOperation operation, int tenantId, string domain)
            : base(tenantId)
        {
            // Kept so artefacts of this type can still be built and read; it is not marked as a
            // compile error.
            Operation = operation;
            Domain = domain;
        }
    }
}
