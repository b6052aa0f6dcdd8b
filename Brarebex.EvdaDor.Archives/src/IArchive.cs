using System.Collections.Generic;

namespace Brarebex.EvdaDor.Archives
{
    /// <summary>
    /// An opened archive: its format, its entries and the errors met while listing them.
    /// </summary>
    public interface IArchive
    {
        ArchiveFormat ArchiveFormat { get; }

        bool IsEncrypted { get; }

        IReadOnlyCollection<IArchiveEntry> Entries { get; }

        IReadOnlyCollection<ArchiveError> Errors { get; }
    }
}
