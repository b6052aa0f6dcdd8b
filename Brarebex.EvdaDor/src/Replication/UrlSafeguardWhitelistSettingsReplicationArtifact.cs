/*
 * Defines a sealed tenant-bound artefact for the gateway and web portal roles that carries one
 * flag telling whether the tenant uses the curated whitelist.
 */
using System;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)]
    public sealed class UrlSafeguardWhitelistSettingsReplicationArtifact : ReplicationArtifact.TenantBound
    {
        /// <inheritdoc />
        public UrlSafeguardWhitelistSettingsReplicationArtifact(int tenantId, bool useCuratedWhitelist)
            : base(tenantId)
        {
            UseCuratedWhitelist = useCuratedWhitelist;
        }

        public bool UseCuratedWhitelist { get; }
    }
}
