using System.Buffers;

namespace Brarebex.IO
{
    /// <summary>
    /// Shared byte buffers for stream copies.
    /// </summary>
    public static class MemoryPool
    {
        /// <summary>
        /// A buffer of at least minimumLength bytes; hand it back with Return.
        /// </summary>
        public static byte[] Get(int minimumLength)
        {
            return ArrayPool<byte>.Shared.Rent(minimumLength);
        }

        public static void Return(byte[] buffer)
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }
}
