using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Updates a <see cref="UrlSafeguardDomainType.Allowlist"/> or <see cref="UrlSafeguardDomainType.Blocklist"/>.
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)]
    public sealed class UrlSafeguardDomainReplicationArtifact : ReplicationArtifact.TenantBound
    {
        /// <inheritdoc />
        public UrlSafeguardDomainReplicationArtifact(UrlSafeguardDomainReplicationArtifactOperation operation, int tenantId, string domain, UrlSafeguardDomainType type)
            : base(tenantId)
        {
            // Domain is stored as given, with no check on null or format.
            Operation = operation;
            Domain = domain;
            Type = type;
        }

        /// <summary>
        /// Performed operation.
        /// </summary>
        public UrlSafeguardDomainReplicationArtifactOperation Operation { get; }

        /// <summary>
        /// Domain of the entry.
        /// </summary>
        public string Domain { get; }

        /// <summary>
        /// Type of the list.
        /// </summary>
        public UrlSafeguardDomainType Type { get; }
    }
}
