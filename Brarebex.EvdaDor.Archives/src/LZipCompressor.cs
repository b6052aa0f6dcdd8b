using System.IO;

using SharpCompress.Compressors;
using SharpCompress.Compressors.LZMA;
using SharpCompress.IO;

namespace Brarebex.EvdaDor.Archives
{
    /// <summary>
    /// Reads LZip data; the decompressing stream leaves the given stream open.
    /// </summary>
    public static class LZipCompressor
    {
        public static bool IsLzip(Stream stream)
        {
            return LZipStream.IsLZipFile(stream);
        }

        public static Stream Decompress(Stream stream)
        {
            return new LZipStream(NonDisposingStream.Create(stream), CompressionMode.Decompress);
        }
    }
}
