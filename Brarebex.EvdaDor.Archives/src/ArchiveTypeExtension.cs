/*
 * Maps the archive library's archive types to ArchiveFormat.
 */
using System;

using SharpCompress.Common;

namespace Brarebex.EvdaDor.Archives
{
    public static class ArchiveTypeExtension
    {
        public static ArchiveFormat ToArchiveFormat(this ArchiveType archiveType)
        {
            // Only five types map, each to a plain format, so Tar never yields a compressed tar
            // variant; any other type throws ArgumentOutOfRangeException.
            return archiveType switch
            {
                ArchiveType.Zip => ArchiveFormat.Zip,
                ArchiveType.Tar => ArchiveFormat.Tar,
                ArchiveType.SevenZip => ArchiveFormat.SevenZip,
                ArchiveType.GZip => ArchiveFormat.GZip,
                ArchiveType.Rar => ArchiveFormat.Rar,
                _ => throw new ArgumentOutOfRangeException(nameof(archiveType), archiveType, null)
            };
        }
    }
}
