/*
 * Wraps a stream to apply SMTP data transparency: writes double a dot that starts a line, and
 * reads drop one such dot, turning CR LF dot back into CR LF. Both directions scan each block for
 * CR LF followed by a dot. A trailing CR or CR LF is held back in _TrailingCrlfBytes, because the
 * byte that decides whether a dot is needed may come in the next block. Writes release held bytes
 * at the start of the next write, or on Flush, which sets _LastWriteEndedWithCrlf so a following
 * leading dot is still doubled. Reads put held bytes in front of the next inner read in a pooled
 * buffer and loop until a block yields output or the inner stream ends. The held count and
 * first-block flag are one set of fields shared by reading and writing.
 */
using Brarebex.IO;

using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.IO
{
    public class Rfc2821TransparencyStream : Stream
    {
        private static readonly byte[] _Crlf = new byte[] { 0x0d, 0x0a };
        /// <summary>
        /// CR LF dot dot: all four bytes go out for a stuffed line start, the first two or three
        /// after a held CR LF, and the single dot at index 2 after a flush.
        /// </summary>
        private static readonly byte[] _CrlfDotDot = new byte[] { 0x0d, 0x0a, 0x2e, 0x2e };
        /// <summary>
        /// One-byte sources so the async path can send a lone CR or dot through WriteAsync where
        /// the sync path uses WriteByte.
        /// </summary>
        private static readonly byte[] CarriageReturnBuffer = new byte[] { 0x0d };
        private static readonly byte[] _DotBuffer = new byte[] { 0x2e };

        private readonly Stream _InnerStream;
        /// <summary>
        /// Bytes of a possible line break held back from the end of the last block: 0, 1 for a lone
        /// CR, 2 for CR LF. Writes send them out once the next byte is known; reads put them in
        /// front of the next inner read.
        /// </summary>
        private int _TrailingCrlfBytes;
        /// <summary>
        /// Pooled scratch that the read path fills from the inner stream; unstuffed bytes are then
        /// copied from it into the caller's buffer.
        /// </summary>
        private byte[] _Buffer;
        /// <summary>
        /// Set only when a flush has pushed out held bytes as CR LF; the next write then still
        /// doubles a leading dot although nothing is held.
        /// </summary>
        private bool _LastWriteEndedWithCrlf;
        /// <summary>
        /// Cleared by the first non-empty write or the first read that brings in new bytes; a dot
        /// at the very start of the data counts as a line start.
        /// </summary>
        private bool _IsFirstBlock = true;
        /// <summary>
        /// A read shorter than a held CR LF and the byte after it goes through this block; what
        /// the caller had no room for is handed out by the next reads.
        /// </summary>
        private readonly byte[] _ShortReadBuffer = new byte[3];
        /// <summary>
        /// _ShortReadOffset is the next byte to hand out from that block and _ShortReadCount how
        /// many remain; while the count is nonzero every read is served from there first.
        /// </summary>
        private int _ShortReadOffset;
        private int _ShortReadCount;

        public Rfc2821TransparencyStream(Stream innerStream)
        {
            _InnerStream = innerStream;
        }

        public override void Flush()
        {
            // Held bytes go out before the inner flush, so a flush leaves nothing pending in this
            // wrapper.
            WriteTrailingCrlfBytes();
            _InnerStream.Flush();
        }

        public override async Task FlushAsync(CancellationToken cancellationToken)
        {
            await WriteTrailingCrlfBytesAsync(cancellationToken);
            await _InnerStream.FlushAsync(cancellationToken);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns unstuffed bytes; at the end of the inner stream it first hands out any held
        /// bytes and then returns 0.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // The main path writes up to two held bytes into the caller's buffer and reads count
            // minus those from the inner stream, so a count under three is served from the
            // three-byte block instead.
            if (_ShortReadCount > 0 || count < _ShortReadBuffer.Length)
            {
                if (_ShortReadCount == 0)
                {
                    _ShortReadOffset = 0;
                    // This call asks for exactly the block size, so it takes the main path; it may
                    // fill fewer than three bytes.
                    _ShortReadCount = Read(_ShortReadBuffer, 0, _ShortReadBuffer.Length);
                }

                return CopyShortRead(buffer, offset, count);
            }

            EnsureBuffer(buffer, count);

            int bytesRead;
            int? processedBytes;

            do
            {
                // Held CR or CR LF go first, so a CR LF dot split across reads is still found, and
                // the inner read only takes what is left of count.
                int partialBytesCopied = FillBufferWithPartialCrLf(_Buffer, 0);


                int innerReads = _InnerStream.Read(_Buffer, partialBytesCopied, count - partialBytesCopied);

                bytesRead = innerReads + partialBytesCopied;
                // null means the block produced no output, such as a block that is only a held CR
                // LF, so the loop reads again instead of returning 0, which callers take as end of
                // stream.
                processedBytes = ProcessBuffer(buffer, offset, bytesRead);
            }
            while (processedBytes == null);

            return processedBytes.Value;
        }

        /// <summary>
        /// Same steps as Read, with the inner read awaited.
        /// </summary>
        public override async Task<int> ReadAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            if (_ShortReadCount > 0 || count < _ShortReadBuffer.Length)
            {
                if (_ShortReadCount == 0)
                {
                    _ShortReadOffset = 0;
                    _ShortReadCount = await ReadAsync(_ShortReadBuffer, 0, _ShortReadBuffer.Length, cancellationToken);
                }

                return CopyShortRead(buffer, offset, count);
            }

            EnsureBuffer(buffer, count);

            int bytesRead;
            int? processedBytes;
            do
            {
                int partialBytesCopied = FillBufferWithPartialCrLf(_Buffer, 0);

                int innerReads = await _InnerStream.ReadAsync(_Buffer, partialBytesCopied, count - partialBytesCopied, cancellationToken);

                bytesRead = innerReads + partialBytesCopied;
                processedBytes = ProcessBuffer(buffer, offset, bytesRead);
            }
            while (processedBytes == null);


            return processedBytes.Value;
        }

        /// <summary>
        /// Hands out up to count bytes from the short-read block and moves past them; the rest
        /// waits for the next call.
        /// </summary>
        private int CopyShortRead(byte[] buffer, int offset, int count)
        {
            int bytesCopied = Math.Min(count, _ShortReadCount);
            Array.Copy(_ShortReadBuffer, _ShortReadOffset, buffer, offset, bytesCopied);
            _ShortReadOffset += bytesCopied;
            _ShortReadCount -= bytesCopied;
            return bytesCopied;
        }

        /// <summary>
        /// Unstuffs the bytesRead bytes in _Buffer into buffer at offset and returns how many it
        /// wrote, or null for none. dots counts dropped dots, so later bytes shift left by that
        /// many. Example outside the first block: a, CR, LF, dot, dot, b gives a, CR, LF, dot, b
        /// and returns 6 - 1 - 0 = 5.
        /// </summary>
        private int? ProcessBuffer(byte[] buffer, int offset, int bytesRead)
        {
            // No new bytes came from the inner stream, so the held bytes are plain data: they go
            // straight to the caller and nothing stays held. With nothing held and nothing read
            // this returns 0.
            if (bytesRead == _TrailingCrlfBytes)
            {
                int partialBytesCopied = FillBufferWithPartialCrLf(buffer, offset);

                _TrailingCrlfBytes = 0;

                return partialBytesCopied;
            }

            int position = 0;
            int bytesCopied = 0;
            int dots = 0;

            // A dot as the first byte of the data is a stuffed line start too, so it is skipped
            // like the dot of CR LF dot.
            if (_IsFirstBlock)
            {
                _IsFirstBlock = false;

                if (_Buffer[0] == 0x2e)
                {
                    position += 1;
                    dots += 1;
                }
            }

            // Held bytes sit at the front of _Buffer and are scanned again as data, so the held
            // count is rebuilt from this block's end.
            _TrailingCrlfBytes = 0;

            // The scan stops at a CR LF dot with all three bytes in this block, or when two or
            // fewer bytes remain.
            while (position + bytesCopied + 2 < bytesRead && !IsCrlfDot(_Buffer, position + bytesCopied))
            {
                bytesCopied += 1;
            }

            // Two bytes left: CR LF is held; a final lone CR is held and the byte before it
            // copied; otherwise, including CR followed by anything but LF, both are copied.
            if (position + bytesCopied + 2 == bytesRead)
            {
                if (_Buffer[position + bytesCopied] == 0x0d && _Buffer[position + bytesCopied + 1] == 0x0a)
                {
                    _TrailingCrlfBytes = 2;
                }
                else if (_Buffer[position + bytesCopied] != 0x0d && _Buffer[position + bytesCopied + 1] == 0x0d)
                {
                    _TrailingCrlfBytes = 1;
                    bytesCopied += 1;
                }
                else
                {
                    _TrailingCrlfBytes = 0;
                    bytesCopied += 2;
                }
            }
            else if (position + bytesCopied + 1 == bytesRead)
            {
                if (_Buffer[position + bytesCopied] == 0x0d)
                {
                    _TrailingCrlfBytes = 1;
                }
                else
                {
                    _TrailingCrlfBytes = 0;
                    bytesCopied += 1;
                }
            }

            // The destination moves left by the dots dropped so far; for a leading dot, position 1
            // and dots 1 copy to offset.
            Array.Copy(_Buffer, position, buffer, offset + position - dots, bytesCopied);

            // Only a stop at CR LF dot leaves three or more bytes, since every tail case ends the
            // scan nearer the end.
            while (position + bytesCopied + 2 < bytesRead)
            {
                Array.Copy(_Crlf, 0, buffer, offset + position + bytesCopied - dots, _Crlf.Length);

                // Skips CR, LF and the dot in the input; the next segment lands just after the CR
                // LF written above.
                position += bytesCopied + 3;
                bytesCopied = 0;
                dots += 1;

                while (position + bytesCopied + 2 < bytesRead && !IsCrlfDot(_Buffer, position + bytesCopied))
                {
                    bytesCopied += 1;
                }

                if (position + bytesCopied + 2 == bytesRead)
                {
                    if (_Buffer[position + bytesCopied] == 0x0d && _Buffer[position + bytesCopied + 1] == 0x0a)
                    {
                        _TrailingCrlfBytes = 2;
                    }
                    else if (_Buffer[position + bytesCopied] != 0x0d && _Buffer[position + bytesCopied + 1] == 0x0d)
                    {
                        _TrailingCrlfBytes = 1;
                        bytesCopied += 1;
                    }
                    else
                    {
                        _TrailingCrlfBytes = 0;
                        bytesCopied += 2;
                    }
                }
                else if (position + bytesCopied + 1 == bytesRead)
                {
                    if (_Buffer[position + bytesCopied] == 0x0d)
                    {
                        _TrailingCrlfBytes = 1;
                    }
                    else
                    {
                        _TrailingCrlfBytes = 0;
                        bytesCopied += 1;
                    }
                }

                Array.Copy(_Buffer, position, buffer, offset + position - dots, bytesCopied);
            }

            // Held bytes were not copied, so they and the dropped dots come off the count; a block
            // of just CR LF gives 2 - 0 - 2 = 0.
            int result = bytesRead - dots - _TrailingCrlfBytes;
            if (result != 0)
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Keeps the pooled buffer while it is at least as long as the caller's array; otherwise
        /// returns it to MemoryPool and asks for Math.Max(count, 81920) bytes.
        /// </summary>
        private void EnsureBuffer(byte[] output, int count)
        {
            if (_Buffer != null && _Buffer.Length >= output.Length)
            {
                return;
            }

            if (_Buffer != null)
            {
                MemoryPool.Return(_Buffer);
            }

            _Buffer = MemoryPool.Get(Math.Max(count, 81920));
        }

        /// <summary>
        /// Writes the held CR or CR LF at offset and returns how many; it leaves _TrailingCrlfBytes
        /// as it is, so callers clear or rebuild it.
        /// </summary>
        private int FillBufferWithPartialCrLf(byte[] buffer, int offset)
        {
            if (_TrailingCrlfBytes == 2)
            {
                buffer[offset] = 0x0d;
                buffer[offset + 1] = 0x0a;
                return 2;
            }

            if (_TrailingCrlfBytes == 1)
            {
                buffer[offset] = 0x0d;
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Callers check position + 2 is inside the data first, so all three indexes are in range.
        /// </summary>
        private static bool IsCrlfDot(byte[] buffer, int position)
        {
            return buffer[position] == 0x0d && buffer[position + 1] == 0x0a && buffer[position + 2] == 0x2e;
        }

        /// <summary>
        /// Stuffs the block onto the inner stream, turning each CR LF dot into CR LF dot dot.
        /// Example: a, CR, LF, dot, b writes a, then CR LF dot dot, then b. A trailing CR or CR LF
        /// is held instead of written.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            int position = 0;
            int bytesWritten = 0;

            // An empty write changes nothing, not even the first-block flag.
            if (count == 0)
            {
                return;
            }

            if (_IsFirstBlock)
            {
                _IsFirstBlock = false;

                // Data starting with a dot gets one extra dot in front; the dot itself goes out
                // with the block.
                if (buffer[offset] == 0x2e)
                {
                    _InnerStream.WriteByte(0x2e);
                }
            }
            else if (_TrailingCrlfBytes == 2)
            {
                // The held CR LF goes out now; if this block starts with a dot, a third byte adds
                // the stuffing dot and the block's own dot follows.
                _InnerStream.Write(_CrlfDotDot, 0, buffer[offset] == 0x2e ? 3 : 2);
            }
            else if (_TrailingCrlfBytes == 1)
            {
                // Held CR plus this block's first byte: anything but LF means the CR stands alone
                // and is written.
                if (buffer[offset] != 0x0a)
                {
                    _InnerStream.WriteByte(0x0d);
                }
                else if (count == 1)
                {
                    // The block is just the LF: the pair becomes a held CR LF and nothing is
                    // written, since a dot may still come next.
                    _TrailingCrlfBytes = 2;
                    return;
                }
                else if (buffer[offset + 1] == 0x2e)
                {
                    // CR held, LF and dot here: the whole stuffed sequence goes out and position 2
                    // skips the LF and dot in this block.
                    _InnerStream.Write(_CrlfDotDot, 0, 4);
                    position += 2;
                    _TrailingCrlfBytes = 0;
                }
                else
                {
                    // LF followed by something else: only the CR is written here; the LF goes out
                    // with the block.
                    _InnerStream.WriteByte(0x0d);
                }
            }
            else if (_TrailingCrlfBytes == 0)
            {
                // Flush already sent CR LF, so a leading dot here starts a line and gets its
                // stuffing dot.
                if (_LastWriteEndedWithCrlf && buffer[offset] == 0x2e)
                {
                    _InnerStream.Write(_CrlfDotDot, 2, 1);
                }
                _LastWriteEndedWithCrlf = false;
            }

            // What was held has gone out now; the end of this block decides what is held next.
            _TrailingCrlfBytes = 0;

            while (position + bytesWritten + 2 < count && !IsCrlfDot(buffer, offset + position + bytesWritten))
            {
                bytesWritten += 1;
            }

            // Tail rules match the read path: hold CR LF, hold a final lone CR, else write the
            // bytes.
            if (position + bytesWritten + 2 == count)
            {
                if (buffer[offset + position + bytesWritten] == 0x0d && buffer[offset + position + bytesWritten + 1] == 0x0a)
                {
                    _TrailingCrlfBytes = 2;
                }
                else if (buffer[offset + position + bytesWritten] != 0x0d && buffer[offset + position + bytesWritten + 1] == 0x0d)
                {
                    _TrailingCrlfBytes = 1;
                    bytesWritten += 1;
                }
                else
                {
                    _TrailingCrlfBytes = 0;
                    bytesWritten += 2;
                }
            }
            else if (position + bytesWritten + 1 == count)
            {
                if (buffer[offset + position + bytesWritten] == 0x0d)
                {
                    _TrailingCrlfBytes = 1;
                }
                else
                {
                    _TrailingCrlfBytes = 0;
                    bytesWritten += 1;
                }
            }

            _InnerStream.Write(buffer, offset + position, bytesWritten);

            // Each CR LF dot stop is replaced by CR LF dot dot, and scanning resumes after the
            // input's dot.
            while (position + bytesWritten + 2 < count)
            {
                _InnerStream.Write(_CrlfDotDot, 0, _CrlfDotDot.Length);

                position += bytesWritten + 3;
                bytesWritten = 0;

                while (position + bytesWritten + 2 < count && !IsCrlfDot(buffer, offset + position + bytesWritten))
                {
                    bytesWritten += 1;
                }

                if (position + bytesWritten + 2 == count)
                {
                    if (buffer[offset + position + bytesWritten] == 0x0d && buffer[offset + position + bytesWritten + 1] == 0x0a)
                    {
                        _TrailingCrlfBytes = 2;
                    }
                    else if (buffer[offset + position + bytesWritten] != 0x0d && buffer[offset + position + bytesWritten + 1] == 0x0d)
                    {
                        _TrailingCrlfBytes = 1;
                        bytesWritten += 1;
                    }
                    else
                    {
                        _TrailingCrlfBytes = 0;
                        bytesWritten += 2;
                    }
                }
                else if (position + bytesWritten + 1 == count)
                {
                    if (buffer[offset + position + bytesWritten] == 0x0d)
                    {
                        _TrailingCrlfBytes = 1;
                    }
                    else
                    {
                        _TrailingCrlfBytes = 0;
                        bytesWritten += 1;
                    }
                }

                _InnerStream.Write(buffer, offset + position, bytesWritten);
            }
        }

        /// <summary>
        /// Same steps as Write, with each inner write awaited.
        /// </summary>
        public override async Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
        {
            int position = 0;
            int bytesWritten = 0;

            if (count == 0)
            {
                return;
            }

            if (_IsFirstBlock)
            {
                _IsFirstBlock = false;

                if (buffer[offset] == 0x2e)
                {
                    await _InnerStream.WriteAsync(_DotBuffer, 0, 1, cancellationToken);
                }
            }
            else if (_TrailingCrlfBytes == 2)
            {
                await _InnerStream.WriteAsync(_CrlfDotDot, 0, buffer[offset] == 0x2e ? 3 : 2, cancellationToken);
            }
            else if (_TrailingCrlfBytes == 1)
            {
                if (buffer[offset] != 0x0a)
                {
                    await _InnerStream.WriteAsync(CarriageReturnBuffer, 0, 1, cancellationToken);
                }
                else if (count == 1)
                {
                    _TrailingCrlfBytes = 2;
                    return;
                }
                else if (buffer[offset + 1] == 0x2e)
                {
                    await _InnerStream.WriteAsync(_CrlfDotDot, 0, 4, cancellationToken);
                    position += 2;
                    _TrailingCrlfBytes = 0;
                }
                else
                {
                    await _InnerStream.WriteAsync(CarriageReturnBuffer, 0, 1, cancellationToken);
                }
            }
            else if (_TrailingCrlfBytes == 0)
            {
                if (_LastWriteEndedWithCrlf && buffer[offset] == 0x2e)
                {
                    await _InnerStream.WriteAsync(_CrlfDotDot, 2, 1, cancellationToken);
                }
                _LastWriteEndedWithCrlf = false;
            }

            // What was held has gone out now; the end of this block decides what is held next.
            _TrailingCrlfBytes = 0;

            while (position + bytesWritten + 2 < count && !IsCrlfDot(buffer, offset + position + bytesWritten))
            {
                bytesWritten += 1;
            }

            if (position + bytesWritten + 2 == count)
            {
                if (buffer[offset + position + bytesWritten] == 0x0d && buffer[offset + position + bytesWritten + 1] == 0x0a)
                {
                    _TrailingCrlfBytes = 2;
                }
                else if (buffer[offset + position + bytesWritten] != 0x0d && buffer[offset + position + bytesWritten + 1] == 0x0d)
                {
                    _TrailingCrlfBytes = 1;
                    bytesWritten += 1;
                }
                else
                {
                    _TrailingCrlfBytes = 0;
                    bytesWritten += 2;
                }
            }
            else if (position + bytesWritten + 1 == count)
            {
                if (buffer[offset + position + bytesWritten] == 0x0d)
                {
                    _TrailingCrlfBytes = 1;
                }
                else
                {
                    _TrailingCrlfBytes = 0;
                    bytesWritten += 1;
                }
            }

            await _InnerStream.WriteAsync(buffer, offset + position, bytesWritten, cancellationToken);

            while (position + bytesWritten + 2 < count)
            {
                await _InnerStream.WriteAsync(_CrlfDotDot, 0, _CrlfDotDot.Length, cancellationToken);

                position += bytesWritten + 3;
                bytesWritten = 0;

                while (position + bytesWritten + 2 < count && !IsCrlfDot(buffer, offset + position + bytesWritten))
                {
                    bytesWritten += 1;
                }

                if (position + bytesWritten + 2 == count)
                {
                    if (buffer[offset + position + bytesWritten] == 0x0d && buffer[offset + position + bytesWritten + 1] == 0x0a)
                    {
                        _TrailingCrlfBytes = 2;
                    }
                    else if (buffer[offset + position + bytesWritten] != 0x0d && buffer[offset + position + bytesWritten + 1] == 0x0d)
                    {
                        _TrailingCrlfBytes = 1;
                        bytesWritten += 1;
                    }
                    else
                    {
                        _TrailingCrlfBytes = 0;
                        bytesWritten += 2;
                    }
                }
                else if (position + bytesWritten + 1 == count)
                {
                    if (buffer[offset + position + bytesWritten] == 0x0d)
                    {
                        _TrailingCrlfBytes = 1;
                    }
                    else
                    {
                        _TrailingCrlfBytes = 0;
                        bytesWritten += 1;
                    }
                }

                await _InnerStream.WriteAsync(buffer, offset + position, bytesWritten, cancellationToken);
            }
        }

        /// <summary>
        /// Sends CR LF whenever anything is held, even a lone CR, and records it for the next
        /// write's leading-dot check.
        /// </summary>
        private void WriteTrailingCrlfBytes()
        {
            if (_TrailingCrlfBytes != 0)
            {
                _InnerStream.Write(_Crlf, 0, 2);
                _TrailingCrlfBytes = 0;
                _LastWriteEndedWithCrlf = true;
            }
        }

        /// <summary>
        /// State is updated before the inner write starts; the task returned is that write, or a
        /// completed task when nothing is held.
        /// </summary>
        private Task WriteTrailingCrlfBytesAsync(CancellationToken cancellationToken)
        {
            if (_TrailingCrlfBytes != 0)
            {
                _TrailingCrlfBytes = 0;
                _LastWriteEndedWithCrlf = true;
                return _InnerStream.WriteAsync(_Crlf,
                                               0,
                                               2,
                                               cancellationToken);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Reading and writing are both reported as supported; length, position and seeking throw.
        /// </summary>
        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }
    }
}
