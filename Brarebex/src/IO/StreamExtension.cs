/*
 * Copies one stream into another in chunks through a buffer rented from MemoryPool, and hands the
 * buffer back even when a read or write throws.
 */
using System;
using System.IO;

namespace Brarebex.IO
{
    public static class StreamExtension
    {
        /// <summary>
        /// Copies from the source's position to its end through a pooled buffer.
        /// </summary>
        public static void CopyToEx(this Stream source, Stream destination)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }
            if (destination == null) { throw new ArgumentNullException(nameof(destination)); }

            // 81920 is only a minimum; the pool may hand out a larger array, and the loop reads up
            // to its full length.
            var buffer = MemoryPool.Get(81920);
            try
            {
                int read;
                while ((read = source.Read(buffer, 0, buffer.Length)) > 0) { destination.Write(buffer, 0, read); }
            }
            finally
            {
                MemoryPool.Return(buffer);
            }
        }
    }
}
