/*
 * Defines a sealed artefact for the user-management and gateway roles at high priority. It holds
 * rule configuration elements and an optional tenant id that is passed to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Configuration;

namespace Brarebex.EvdaDor.Replication
{
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.UserManagementRole | ReplicationTargetRoles.GatewayRole, ReplicationPriority = ReplicationPriority.High)]
    public sealed class RuleConfigurationReplicationArtifact : ReplicationArtifact.TenantBoundOptional
    {
        public IEnumerable<RuleConfigurationElement> Rules { get; }

        public RuleConfigurationReplicationArtifact(int? tenantId, IEnumerable<RuleConfigurationElement> rules)
            : base(tenantId)
        {
            Rules = rules.MaterializeIfRequired();

            // With a tenant id set, every rule must match it. For example, tenant 5 with rules for
            // tenants 5 and 7 throws ArgumentException. A null tenant id accepts rules from mixed
            // tenants.
            if (tenantId != null && Rules.Any(r => r.TenantId != tenantId.Value))
            {
                throw new ArgumentException($"When the {nameof(tenantId)} is set, every item in {nameof(rules)} must have the same {nameof(RuleConfigurationElement.TenantId)}.", nameof(rules));
            }
        }
    }
}
