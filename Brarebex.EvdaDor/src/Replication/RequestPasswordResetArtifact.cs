/*
 * Defines a tenant-bound artefact for the gateway role that carries one email address. A further
 * attribute limits its delivery to the bridgehead gateway role.
 */
using System;

using Brarebex.Net;
using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Replication
{
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole)]
    [ReplicateOnlyToBridgeheadGatewayRole]
    [Serializable]
    public sealed class RequestPasswordResetArtifact : ReplicationArtifact.TenantBound
    {
        public EmailAddress Address { get; }

        public RequestPasswordResetArtifact(EmailAddress address, int tenantId)
            : base(tenantId)
        {
            Address = address;
        }
    }
}
