/*
 * Pairs an artefact's JSON bytes with the host names it is bound to. One constructor serializes a
 * ReplicationArtifact through a supplied Json.NET serializer, and the other takes bytes that were
 * produced earlier. Host names go through MaterializeOrEmpty in both constructors.
 */
using System;
using System.Collections.Generic;
using System.IO;

using InfiniTec.Collection.Generic;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// Represents a artefact that is ready to be distributed and all its information are bound to the host names
    /// </summary>
    public class SerializedArtefact
    {
        /// <summary>
        /// Gets the host names.
        /// </summary>
        /// <value>The host names.</value>
        public IEnumerable<string> HostNames { get; }

        /// <summary>
        /// Gets the artefact.
        /// </summary>
        /// <value>The artefact.</value>
        public byte[] Artefact { get; }

        public SerializedArtefact(ReplicationArtifact artifact, IEnumerable<string> hostNames, JsonSerializer serializer)
        {
            if (artifact == null)
            {
                throw new ArgumentNullException(nameof(artifact));
            }

            if (serializer == null)
            {
                throw new ArgumentNullException(nameof(serializer));
            }

            // Serialization runs before hostNames is checked, so a null hostNames still throws,
            // but only after the artefact has been serialized.
            Artefact = SerializeArtefact(artifact, serializer);

            var materializedHostNames = hostNames?.MaterializeOrEmpty();
            HostNames = materializedHostNames ?? throw new ArgumentNullException(nameof(hostNames));
        }

        /// <summary>
        /// Unlike the first constructor, hostNames gets no explicit null check here. Only the byte
        /// array is checked.
        /// </summary>
        public SerializedArtefact(byte[] artifact, IEnumerable<string> hostNames)
        {
            Artefact = artifact ?? throw new ArgumentNullException(nameof( artifact ));
            HostNames = hostNames.MaterializeOrEmpty();
        }
        

        private static byte[] SerializeArtefact(ReplicationArtifact artifact, JsonSerializer serializer)
        {
            try
            {
                var artifactStream = new MemoryStream();
                // A StreamWriter created without an encoding writes UTF-8 without a byte-order
                // mark.
                var artifactWriter = new JsonTextWriter(new StreamWriter(artifactStream));

                // The declared type is the base ReplicationArtifact, so Json.NET type-name
                // settings such as Auto can record the concrete type.
                serializer.Serialize(artifactWriter, artifact, typeof(ReplicationArtifact));
                // Flushing pushes the writer's buffered text into the MemoryStream. Without it,
                // ToArray could return a short or empty array.
                artifactWriter.Flush();
                    
                return artifactStream.ToArray();
            }
            catch (Exception ex)
            {
               // Any failure is rethrown as InvalidOperationException, with the artefact's runtime
               // type in the message and the original exception kept as the inner exception.
               throw new InvalidOperationException($"An error occurred while serializing an artefact of type {artifact.GetType()}. Error: {ex.Message}", ex);
            }
        }
    }
}
