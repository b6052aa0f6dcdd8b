using System;
using System.Collections.Generic;
using System.Linq;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Security.PublicKeyLookup
{
    /// <summary>
    /// Replication artefact containing <see cref="PublicKeyConnection"/> configuration for the GWR
    /// </summary>
    [Serializable]
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)]
    public class PublicLdapDirectoryConnectionsReplicationArtifact : ReplicationArtifact.Global
    {
        /// <summary>
        /// Public Key connections to replicate
        /// </summary>
        public IList<PublicKeyConnection> Connections { get; }
        /// <summary>
        /// Creates a new <see cref="PublicLdapDirectoryConnectionsReplicationArtifact"/> from an array of <see cref="PublicKeyConnection"/>s
        /// </summary>
        /// <param name="connections"></param>
        public PublicLdapDirectoryConnectionsReplicationArtifact(IEnumerable<PublicKeyConnection> connections)
        {
            // The sequence is copied into a list once, so later changes to the source do not reach
            // the artefact and a lazy query is not re-run on each read. A null sequence is
            // rejected; an empty one is accepted and replicates no connections.
            var connectionsList = connections?.ToList() ?? throw new ArgumentNullException(nameof(connections));

            // Connections holds that copy, so callers of this artefact see the same entries it was
            // built with.
            Connections = connectionsList;
        }
    }
}
