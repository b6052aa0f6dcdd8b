/*
 * A write-only sink that discards the data and only adds up how many bytes were written, so
 * encoded output can be sized without storing it. Length and Position both report that count,
 * while reading and seeking throw.
 */
using System;
using System.IO;
namespace Brarebex.Asn1.Primitives
{
    internal class MeasureSizeStream : Stream
    {
        private int _ByteCount;

        public MeasureSizeStream()
        {
        }

        public override void Flush()
        {
            
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotImplementedException();

        public override void SetLength(long value) => throw new NotImplementedException();

        public override int Read(byte[] buffer, int offset, int count) => throw new NotImplementedException();

        public override void Write(byte[] buffer, int offset, int count)
        {
            // The total is kept in an int and grows by count, whatever the buffer holds.
            _ByteCount += count;
        }

        public override bool CanRead => false;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => _ByteCount;

        public override long Position { get => _ByteCount; set => throw new NotImplementedException(); }
    }
}
