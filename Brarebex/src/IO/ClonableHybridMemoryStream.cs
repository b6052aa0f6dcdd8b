using System.IO;

using InfiniTec.IO;

namespace Brarebex.IO
{
    /// <summary>
    /// A growing stream in memory whose clones read the content written up to the clone, each at a
    /// position of its own, without copying it.
    /// </summary>
    public sealed class ClonableHybridMemoryStream : ClonableStream
    {
        private readonly MemoryStream _Inner;

        public ClonableHybridMemoryStream(int capacity)
            : this(new MemoryStream(capacity))
        {
        }

        private ClonableHybridMemoryStream(MemoryStream inner)
        {
            _Inner = inner;
        }

        public override ClonableStream Clone()
        {
            // A clone reads the current buffer; it is read only, so the buffer is never changed
            // through it.
            return new ClonableHybridMemoryStream(new MemoryStream(_Inner.GetBuffer(), 0, (int)_Inner.Length, false, true));
        }

        public override bool CanRead => _Inner.CanRead;

        public override bool CanSeek => _Inner.CanSeek;

        public override bool CanWrite => _Inner.CanWrite;

        public override long Length => _Inner.Length;

        public override long Position
        {
            get => _Inner.Position;
            set => _Inner.Position = value;
        }

        public override void Flush()
        {
            _Inner.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _Inner.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _Inner.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _Inner.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _Inner.Write(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { _Inner.Dispose(); }

            base.Dispose(disposing);
        }
    }
}
