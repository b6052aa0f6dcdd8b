using System.IO;

using SharpCompress.Compressors;
using SharpCompress.Compressors.BZip2;
using SharpCompress.IO;

namespace Brarebex.EvdaDor.Archives
{
    /// <summary>
    /// Reads BZip2 data; the decompressing stream leaves the given stream open.
    /// </summary>
    public static class BZipCompressor
    {
        public static bool IsBzip(Stream stream)
        {
            return BZip2Stream.IsBZip2(stream);
        }

        public static Stream Decompress(Stream stream)
        {
            return new BZip2Stream(NonDisposingStream.Create(stream), CompressionMode.Decompress, true);
        }
    }
}
