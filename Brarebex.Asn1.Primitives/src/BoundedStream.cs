/*
 * Presents a read-only, seekable window of Length bytes that starts at Offset inside a readable,
 * seekable base stream. Position is counted from the start of the window. Read first moves the
 * base stream to Offset plus Position, so the window keeps its own place even when something else
 * has moved the base stream. Reads are clipped at the window end, and writing or resizing throws
 * NotSupportedException.
 */
using System;
using System.IO;
namespace Brarebex.Asn1.Primitives
{
    internal sealed class BoundedStream : Stream
    {
        private readonly long _Size;
        private long _Position;

        public Stream BaseStream { get; }
        /// <summary>
        /// Checks the base stream first and then the range. Offset must be at least 0, and offset +
        /// length may not pass the end of the base stream, so offset 4 with length 6 needs a base
        /// of at least 10 bytes.
        /// </summary>
        public BoundedStream(Stream baseStream, long offset, long length)
        {
            if (baseStream == null) throw new ArgumentNullException("baseStream");
            if (!baseStream.CanRead) throw new ArgumentException("The baseStream must be readable", "baseStream");
            if (!baseStream.CanSeek) throw new ArgumentException("The baseStream must be seekable", "baseStream");

            this.BaseStream = baseStream;
            if (offset < 0L) throw new ArgumentOutOfRangeException("offset", offset, "The offset must be greater or equal to zero");
            if (offset + length > baseStream.Length) throw new ArgumentOutOfRangeException("length", length, "The sum of the offset plus length must be within the length of the basestream");

            _Size = length;
            Offset = offset;
        }
        /// <summary>
        /// There is nothing to flush, because the window cannot be written.
        /// </summary>
        public override void Flush()
        {
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            long destination;

            switch (origin)
            {
                case SeekOrigin.Begin:
                    destination = offset;
                    break;
                case SeekOrigin.Current:
                    destination = Position + offset;
                    break;
                case SeekOrigin.End:
                    // The offset is added to the end: with Length 10, Seek(-3, End) lands at
                    // 7, and Seek(0, End) lands on the end.
                    destination = Length + offset;
                    break;
                default:
                    {
                        throw new ArgumentOutOfRangeException("origin", "Value should be defined in the SeekOrigin enum.");
                    }
            }

            // Any destination from 0 to Length inclusive is allowed; sitting exactly on Length is
            // the end, where Read returns 0.
            if((destination<0)||(destination > Length))
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            _Position = destination;
            this.BaseStream.Seek(this.Offset + this.Position, SeekOrigin.Begin);
            return _Position;

        }
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            // needed to handle interleaved streams

            this.BaseStream.Seek(this.Offset + this.Position, SeekOrigin.Begin);

            // Clips the request at the window end: with Length 10, Position 7 and count 5, only 3
            // bytes are asked for.
            if (this.Position + count > Length)
            {
                count = (int)(this.Length - this.Position);
            }

            int n = this.BaseStream.Read(buffer, offset, count);
            // Advances by the bytes actually returned, which may be fewer than were asked for.
            _Position += n;
            return n;
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => false;
        /// <summary>
        /// This is the window size given at construction, not the length of the base stream.
        /// </summary>
        public override long Length => this._Size;
        public override long Position { get => this._Position; set 
            {
                if (value < 0L) throw new ArgumentOutOfRangeException(nameof(value), value, "Cannot move before the beginning of the stream.");
                if (value > Length) throw new ArgumentOutOfRangeException(nameof(value), value, "Cannot move beyond the end of the stream.");

                // Only the window position changes here; the base stream is moved on the next Read
                // or Seek.
                _Position = value;
            } } 
        public long Offset { get; }


        /// <summary>
        /// Moves to the window end so the rest of the window counts as consumed and later reads
        /// return 0.
        /// </summary>
        public void SkipBytes()
        {
            Seek(0L, SeekOrigin.End);
        }
    }
}
