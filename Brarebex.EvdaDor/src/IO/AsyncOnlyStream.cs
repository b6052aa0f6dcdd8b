/*
 * Base for streams that work only asynchronously. Every synchronous read, write, flush, begin/end
 * and single-byte member is sealed to throw NotSupportedException, so subclasses must supply the
 * async overrides. Disposal runs only through DisposeAsync, which checks and then marks a private
 * DisposeTracker. Subclasses call EnsureNotDisposed to guard their own operations.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.IO
{
    /// <summary>
    /// A stream that does not support synchronous operations.
    /// </summary>
    public abstract class AsyncOnlyStream : Stream, IAsyncDisposable
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void EnsureNotDisposed()
        {
            _DisposeTracker.EnsureNotDisposed();
        }

        /// <inheritdoc />
        public sealed override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public sealed override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public sealed override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public sealed override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            throw new NotSupportedException();          
        }

        /// <inheritdoc />
        public sealed override int EndRead(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public sealed override void EndWrite(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public sealed override void Flush()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public sealed override int ReadByte()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public sealed override void WriteByte(byte value)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public sealed override void Close()
        {
        }


        /// <inheritdoc />
        protected sealed override void Dispose(bool disposing)
        {
            // Close is sealed and empty, and Stream.Dispose() calls Close, so a using block ends
            // without ever reaching this throw.
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public virtual async ValueTask DisposeAsync()
        {
            // A second DisposeAsync call throws ObjectDisposedException here.
            EnsureNotDisposed();

            // Stream's default FlushAsync calls Flush, which throws here, so a subclass must
            // override FlushAsync for disposal to succeed.
            await FlushAsync();
            // Reached only after the flush succeeds; if FlushAsync throws, the tracker stays
            // undisposed.
            _DisposeTracker.Dispose();
        }

        private readonly DisposeTracker _DisposeTracker = new DisposeTracker();
    }
}
