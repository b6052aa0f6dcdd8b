/*
 * Exception naming an archive entry with its compressed and unpacked byte counts, the unpacked
 * count being a lower bound.
 */
using System;

namespace Brarebex.EvdaDor.Archives.Exceptions
{
    public class ArchiveEntryIsZipBombException : Exception
    {
        public ArchiveEntryIsZipBombException(string key, long compressedSize, long size)
            : base($"The archive entry '{key}' is a zip bomb: {compressedSize} bytes unpack to {size} bytes or more.")
        {
        }
    }
}
