using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Represents an asynchronous method used to handle replication data sent to this role.
    /// </summary>
    /// <typeparam name="T">The type of <see cref="ReplicationArtifact"/> this handler handles.</typeparam>
    /// <param name="data">The replicated artifacts.</param>
    /// <returns>A set of artifacts to be replaced by the new artifacts.</returns>
    public delegate ValueTask<IEnumerable<Guid>> AsyncReplicationDataHandler<T>(ReplicationData<T> data) where T : ReplicationArtifact;
}
