using System;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// A replicated artifact with the id under which it was sent; a handler of
    /// <see cref="ReplicationData{TArtefact}"/> returns the ids of the artifacts it processed.
    /// </summary>
    public sealed class ArtifactInfo<T> where T : ReplicationArtifact
    {
        public ArtifactInfo(Guid id, T artifact)
        {
            Id = id;
            Artifact = artifact ?? throw new ArgumentNullException(nameof(artifact));
        }

        public Guid Id { get; }

        public T Artifact { get; }
    }
}
