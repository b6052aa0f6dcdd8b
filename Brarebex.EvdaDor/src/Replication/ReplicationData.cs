/*
 * Bundles a set of artifact infos with a replication service and a host name. Each replicate call
 * is forwarded to that service with the stored host name passed as the host to exclude.
 */
using System.Collections.Generic;

using Brarebex.Collections.Generic;
using InfiniTec.Collection.Generic;

namespace Brarebex.EvdaDor.Replication
{
    public class ReplicationData<TArtefact> where TArtefact : ReplicationArtifact
    {
        private readonly IHostRestrictedReplicationService _ReplicationService;
        private readonly string _HostToExclude;

        public IEnumerable<ArtifactInfo<TArtefact>> Artefacts { get; private set; }

        public ReplicationData(IEnumerable<ArtifactInfo<TArtefact>> artefacts, IHostRestrictedReplicationService replicationService, string hostToExclude)
        {
            _ReplicationService = replicationService;
            _HostToExclude = hostToExclude;
            Artefacts = artefacts;
        }

        /// <summary>
        /// Replicate the artefacts to all hosts except the excluded host
        /// </summary>
        public void Replicate<T>(IEnumerable<T> artefacts) where T : ReplicationArtifact
        {
            // Both overloads end here. The stored host name is passed unchanged, so whatever value
            // the constructor got reaches the service as is.
            _ReplicationService.ReplicateExcludeHost(artefacts, _HostToExclude);
        }

        /// <summary>
        /// Replicate the artefact to all hosts except the excluded host
        /// </summary>
        public void Replicate<T>(T artefact) where T : ReplicationArtifact
        {
            // The AsEnumerable extension from an imported namespace turns the single artefact into
            // a sequence, so this call binds to the sequence overload above.
            Replicate(artefact.AsEnumerable());
        }
    }
}
