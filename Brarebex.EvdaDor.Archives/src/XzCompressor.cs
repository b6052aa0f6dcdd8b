using System.IO;

using SharpCompress.Compressors.Xz;
using SharpCompress.IO;

namespace Brarebex.EvdaDor.Archives
{
    /// <summary>
    /// Reads Xz data; the decompressing stream leaves the given stream open.
    /// </summary>
    public static class XzCompressor
    {
        public static bool IsXz(Stream stream)
        {
            return XZStream.IsXZStream(stream);
        }

        public static Stream Decompress(Stream stream)
        {
            return new XZStream(NonDisposingStream.Create(stream));
        }
    }
}
