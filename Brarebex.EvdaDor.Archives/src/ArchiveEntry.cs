using System.Collections.Generic;

using Brarebex.EvdaDor.Mime.Urls;

using SharpCompress.Common;

namespace Brarebex.EvdaDor.Archives
{
    public class ArchiveEntry : IArchiveEntry
    {
        public string OuterArchiveName { get; }

        public string Key { get; }

        public CompressionType CompressionType { get; }

        public string MimeType { get; set; }

        public IReadOnlyCollection<LocatedUrl> Urls { get; set; }

        public IArchive Archive { get; set; }

        public bool IsDirectory { get; }

        public bool IsEncrypted { get; }

        public long CompressedSize { get; }

        public long Size { get; }

        internal ArchiveEntry(string outerArchiveName, CompressionType compressionType, long compressedSize, string key,
            bool isDirectory, bool isEncrypted, long size)
        {
            OuterArchiveName = outerArchiveName;
            CompressionType = compressionType;
            CompressedSize = compressedSize;
            Key = key;
            IsDirectory = isDirectory;
            IsEncrypted = isEncrypted;
            Size = size;
        }

        /// <summary>
        /// Takes the entry's values, prefixed key and, where given, the sizes in place of the
        /// header's and the name for an entry whose header holds none.
        /// </summary>
        internal ArchiveEntry(string outerArchiveName, IEntry entry, string entryKeyPrefix, long? compressedSizeOverride = null,
            long? sizeOverride = null, string nameFallback = null)
            : this(outerArchiveName, entry.CompressionType, compressedSizeOverride ?? entry.CompressedSize,
                entryKeyPrefix + (string.IsNullOrEmpty(entry.Key) ? nameFallback : entry.Key), entry.IsDirectory,
                entry.IsEncrypted, sizeOverride ?? entry.Size)
        {
        }

        /// <summary>
        /// The last part of a key, so "docs/a.zip" gives "a.zip".
        /// </summary>
        internal static string GetFileNameFromArchiveKey(string key)
        {
            return key?.Substring(key.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }
    }
}
