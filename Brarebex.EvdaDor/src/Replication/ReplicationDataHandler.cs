/*
 * Declares a handler that takes replication data for an artifact type and returns a sequence of
 * GUIDs.
 */
using System;
using System.Collections.Generic;

namespace Brarebex.EvdaDor.Replication
{
    public delegate IEnumerable<Guid> ReplicationDataHandler<T>(ReplicationData<T> data) where T : ReplicationArtifact;
}
