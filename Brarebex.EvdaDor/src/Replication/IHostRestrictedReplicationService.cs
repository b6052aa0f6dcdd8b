using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Provides the ability to send artifacts to all hosts except one.
    /// </summary>
    public interface IHostRestrictedReplicationService 
    {
        /// <summary>
        /// Replication data to all replicas executing the replication brocker. This is a Fire-and-Forget command. There 
        /// is no return value.
        /// </summary>
        /// <typeparam name="T">Type of <see cref="ReplicationArtifact"/> to be replicated</typeparam>
        /// <param name="artifacts">Artifacts to replicate</param>
        /// <param name="hostToExclude">Name of the host that should not receive this replication update</param>
        void ReplicateExcludeHost<T>(IEnumerable<T> artifacts, string hostToExclude) where T : ReplicationArtifact;
    }
}
