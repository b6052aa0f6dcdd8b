using System;
using System.IO;

namespace Brarebex.EvdaDor.IO.SeekableReadOnlyStream
{
    /// <summary>
    /// Copies a forward-only stream into memory, so that it can be read again from the start.
    /// </summary>
    public sealed class SeekableReadOnlyStreamWrapper : IDisposable
    {
        public Stream SeekableStream { get; }

        public SeekableReadOnlyStreamWrapper(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            SeekableStream = new MemoryStream(copy.GetBuffer(), 0, (int)copy.Length, false);
        }

        public void Dispose()
        {
            SeekableStream.Dispose();
        }
    }
}
