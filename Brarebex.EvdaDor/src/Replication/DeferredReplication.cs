using System; 
using System.Collections.Concurrent; 
using System.Collections.Generic; 
 
namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary>
    ///     Mit dieser Instanz können Artefakte verzögert repliziert werden.
    /// </summary>
    public class DeferredReplication<T> where T : ReplicationArtifact 
    { 
        /// <summary>
        /// The delegate receives each dequeued artefact with its host list; it is fixed at
        /// construction and never null.
        /// </summary>
        private readonly Action<T, IEnumerable<string>> _Replicate; 
        private readonly ConcurrentQueue<(T artifact, IEnumerable<string> targetHosts)> _Artefacts = new ConcurrentQueue<(T, IEnumerable<string>)>(); 
 
        /// <summary> 
        /// Erstellt eine neue Instanz der Klasse <see cref="DeferredReplication{T}"/>. 
        /// </summary> 
        /// <param name="replicate">Die Delegate, die zur Verteilung der Artefakte verwendet wird.</param> 
        public DeferredReplication(Action<T, IEnumerable<string>> replicate) 
        { 
            // Rejecting null here means ExecuteReplication never has to check the delegate.
            _Replicate = replicate ?? throw new ArgumentNullException(nameof(replicate)); 
        } 

        /// <summary>
        ///     Liest alle Artefakte aus der Queue und replizeirt diese.
        /// </summary>
        public void ExecuteReplication() 
        { 
           // TryDequeue empties the queue item by item, so items enqueued concurrently during the
           // loop are also sent in this call; if the delegate throws, the current item is already
           // removed and the rest stay queued.
           while (_Artefacts.TryDequeue(out var tuple)) 
            { 
                _Replicate.Invoke(tuple.artifact, tuple.targetHosts); 
            } 
        } 

        /// <summary>
        ///     Repliziert die verzögerten Artefakte auf einen Zielhost.
        /// </summary>
        /// <param name="artifact">Die zu replizierenden Artefakte. Dürfen nicht Null sein.</param>
        /// <param name="targetHosts">Der Ziehostname.</param>
        public void Replicate(T artifact, IEnumerable<string> targetHosts) 
        { 
            // Only the artefact is null-checked; the host list may be null and is handed to the
            // delegate unchanged.
            _Artefacts.Enqueue((artifact ?? throw new ArgumentNullException(nameof(artifact)), targetHosts)); 
        } 
    } 
}
