/*
 * Joins a list of streams into one forward-only, read-only stream whose Length is the sum of the
 * chunk lengths, taken once at construction. Read drains the current chunk and moves on to the
 * next whenever fewer bytes came back than were still needed. A chunk is rewound to its start when
 * it is reached, if its position is past 0. The only seek allowed is back to the very start, which
 * resets to the first chunk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brarebex.Asn1.Primitives
{
    internal class ChunkedStream : Stream
    {
        private readonly List<Stream> _Chunks;
        private int _ChunkIndex;
        private long _Position;

        public ChunkedStream(IEnumerable<Stream> chunks)
        {
            // A null sequence becomes null here and is rejected; the chunks are copied into a list
            // once.
            var subStreams = chunks?.ToList();
            if (subStreams == null)
            {
                throw new ArgumentNullException(nameof(chunks));
            }

            _Chunks = subStreams;
            _ChunkIndex = 0;
            Length = _Chunks.Sum(x => x.Length);

        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => false;

        public override long Length { get; }

        public override long Position { get => _Position; set => throw new NotSupportedException(); }

        public override void Flush()
        {
            
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            if ((offset != 0)||(origin!=SeekOrigin.Begin))
                throw new NotSupportedException();

            _ChunkIndex = 0;
            _Position = 0;
            Stream chunk = _Chunks[_ChunkIndex];
            // Only the first chunk is rewound here; later chunks are rewound as Read reaches them.
            return chunk.Position > 0 ? chunk.Seek(0, SeekOrigin.Begin) : 0;
        }

        public override void SetLength(long value) => throw new NotSupportedException();

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null) throw new ArgumentNullException(nameof(buffer));

            int totalRead = 0;

            while (_ChunkIndex < _Chunks.Count)
            {
                Stream currentChunk = _Chunks[_ChunkIndex];

                int numRead = currentChunk.Read(buffer, offset + totalRead, count - totalRead);

                if (numRead != 0)
                {
                    totalRead += numRead;
                    _Position += numRead;
                }

                // Any short read moves on to the next chunk: asking for 10 with 4 left in chunk 0
                // takes those 4, then 6 from chunk 1.
                if (totalRead < count)
                {
                    _ChunkIndex++;

                    if(_ChunkIndex< _Chunks.Count)
                    {
                        Stream nextChunk = _Chunks[_ChunkIndex];
                        if(nextChunk.Position>0)
                            nextChunk.Seek(0, SeekOrigin.Begin);
                    }
                }
                else
                {
                    return totalRead;
                }

            }
           

            // Once all chunks are used up, returns what was gathered, which is 0 after the end has
            // been reached.
            return totalRead;
        }

        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}
