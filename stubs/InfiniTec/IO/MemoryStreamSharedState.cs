// Replacement for the outside InfiniTec helper library: the buffer a memory stream shares with its clones.
using System.IO;
using System.Threading;

namespace InfiniTec.IO
{
    /// <summary>
    /// Holds one buffer for a stream and its clones, counting the streams that use it; the creator
    /// holds the first reference.
    /// </summary>
    public sealed class MemoryStreamSharedState
    {
        private readonly Stream _Owner;
        private int _References = 1;

        public MemoryStreamSharedState(int size, Stream owner)
        {
            Buffer = new byte[size];
            _Owner = owner;
        }

        /// <summary>
        /// Null once every stream has removed its reference.
        /// </summary>
        public byte[] Buffer { get; private set; }

        /// <summary>
        /// The length of the stream that created the buffer, as it is now.
        /// </summary>
        public long Length => _Owner.Length;

        public void AddReference()
        {
            Interlocked.Increment(ref _References);
        }

        public void RemoveReference()
        {
            if (Interlocked.Decrement(ref _References) == 0) Buffer = null;
        }
    }
}
