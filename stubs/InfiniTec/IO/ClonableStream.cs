// Replacement for the outside InfiniTec helper library: a stream that gives copies of itself.
using System.IO;

namespace InfiniTec.IO
{
    public abstract class ClonableStream : Stream
    {
        /// <summary>
        /// A new stream over the same content with a position of its own.
        /// </summary>
        public abstract ClonableStream Clone();
    }
}
