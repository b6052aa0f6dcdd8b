/*
 * Defines a sealed gateway-role artefact at high priority that carries SMTP logging switches for
 * inbound and outbound connections, a log path and a list of domain patterns.
 */
using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

namespace Brarebex.EvdaDor.Replication
{
    [ReplicationArtefactConfigurationAttribute(ReplicationTargetRoles.GatewayRole, ReplicationPriority = ReplicationPriority.High)]
    [Serializable]
    public sealed class SmtpLoggingConfigurationUpdateArtifact : ReplicationArtifact.Global
    {
        public SmtpLoggingConfigurationUpdateArtifact(bool isEnabledForOutboundConnections, bool isEnabledForInboundConnections, string path, IEnumerable<string> domainPatterns)
        {
            IsEnabledForOutboundConnections = isEnabledForOutboundConnections;
            IsEnabledForInboundConnections = isEnabledForInboundConnections;
            Path = path;
            // domainPatterns passes through EmptyIfNull before MaterializeIfRequired. Path, in
            // contrast, is stored exactly as given, including null.
            DomainPatterns = domainPatterns.EmptyIfNull().MaterializeIfRequired();
        }

        public bool IsEnabledForOutboundConnections { get; }

        public bool IsEnabledForInboundConnections { get; }

        public string Path { get; private set; }

        public IEnumerable<string> DomainPatterns { get; }
    }
}
