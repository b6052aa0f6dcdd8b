/*
 * Holds static buffer sources shared across the assembly: a recyclable memory stream manager and
 * two byte-array pools.
 */
using Microsoft.IO;

using Brarebex.IO;

namespace Brarebex.EvdaDor.Mime.Detection
{
    internal static class BufferManager
    {
        public static readonly RecyclableMemoryStreamManager MemoryStreamManager = new RecyclableMemoryStreamManager();

        /// <summary>
        /// Each array this pool's factory creates is 81920 bytes long.
        /// </summary>
        public static readonly Pool<byte[]> ByteArrayManager = new Pool<byte[]>(() => new byte[81920]);

        public static readonly Pool<byte[]> ByteArrayManager1024 = new Pool<byte[]>(() => new byte[1024]);
    }
}
