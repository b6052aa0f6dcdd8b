using System.Collections.Generic;

using Brarebex.EvdaDor.Mime.Urls;

using SharpCompress.Common;

namespace Brarebex.EvdaDor.Archives
{
    /// <summary>
    /// An entry of an archive; Archive holds the entry opened as a nested archive, if it is one.
    /// </summary>
    public interface IArchiveEntry
    {
        string Key { get; }

        CompressionType CompressionType { get; }

        string MimeType { get; }

        IReadOnlyCollection<LocatedUrl> Urls { get; }

        IArchive Archive { get; }

        bool IsDirectory { get; }

        long CompressedSize { get; }

        long Size { get; }
    }
}
