/*
 * Opens a stream as an archive by trying format probes in a fixed order: reader-based detection,
 * zip, 7z, then single-stream bzip2, xz and lzip. The stream position is restored after each
 * probe, and the first probe that returns an Archive wins. Each probe builds ArchiveEntry objects,
 * skips suspected zip bombs, and passes each non-directory entry's stream to an entry callback.
 * The public OpenAsync callback can detect MIME types and recurse into nested archives with a
 * decreasing depth budget. OpenForArchiveEntryAsync uses the same walk to find one entry by key.
 * Errors are gathered per call and attached to the returned archive.
 */
using System.IO;

using Brarebex.EvdaDor.Archives.Exceptions;
using Brarebex.EvdaDor.IO.SeekableReadOnlyStream;
using Brarebex.EvdaDor.Mime.Urls;

using SharpCompress.Archives.SevenZip;
using SharpCompress.Archives.Zip;
using SharpCompress.Common;
using SharpCompress.Common.SevenZip;
using SharpCompress.Common.Zip;
using SharpCompress.Readers;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using System.Runtime.CompilerServices;

namespace Brarebex.EvdaDor.Archives
{
    /// <summary>
    /// Implements reading and extracting archive files.
    /// <para>Usage: Call Archive.OpenAsync with an archive file</para>
    /// </summary>
    public class Archive : IArchive
    {
        /// <summary>
        /// Shared scratch buffer for GetUncompressedSize. Its contents are never looked at; only
        /// the byte count each read returns is used.
        /// </summary>
        private static readonly byte[] Buffer = new byte[32768];

        /// <summary>
        /// Reader options: use codepage 858 always, so that we can extract
        /// zip files without any file name encoding specified through surogate pairs.
        /// </summary>
        private static readonly ReaderOptions DefaultReaderOptions = new ReaderOptions
        {
            ArchiveEncoding = new ArchiveEncoding
            {
                Default = Encoding.GetEncoding(858)
            },
            LeaveStreamOpen = true
        };

        /// <summary>
        /// Default nesting budget. The outer archive's entries start at 10, and each archive level
        /// opened below them receives one less. A level that would receive -1 is refused in
        /// TryOpenNestedAsync, so ten levels below the outer archive are accepted.
        /// </summary>
        private const int DefaultNestedLimit = 10;
        /// <summary>
        /// IsZipBombFile flags an entry only when this absolute size bound and the ratio bound
        /// below are both exceeded.
        /// </summary>
        internal const long ArchiveMaxUncompressedSize = 104857600L; // 100 MB
        /// <summary>
        /// Uncompressed size divided by compressed size must be strictly greater than this for the
        /// ratio condition to hold.
        /// </summary>
        internal const int ArchiveMaxCompressionFactor = 100;

        public ArchiveFormat ArchiveFormat { get; }

        public bool IsEncrypted { get; }

        public IReadOnlyCollection<IArchiveEntry> Entries { get; }

        /// <summary>
        /// Set by OpenInternalAsync when a probe succeeds. It holds every error gathered during
        /// that call, including errors from earlier probes that failed.
        /// </summary>
        public IReadOnlyCollection<ArchiveError> Errors { get; private set; }

        /// <summary>
        /// Encrypted archives are built with an empty entry list rather than null, because null
        /// entries throw.
        /// </summary>
        private Archive(ArchiveFormat archiveFormat,
            IReadOnlyCollection<IArchiveEntry> entries,
            bool isEncrypted = false)
        {
            ArchiveFormat = archiveFormat;
            Entries = entries ?? throw new ArgumentNullException(nameof(entries));
            IsEncrypted = isEncrypted;
        }

        /// <summary>
        /// Asynchronously opens a stream as archive.
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <param name="archiveStream"></param>
        /// <param name="archiveName"></param>
        /// <param name="openNestedArchives">Set true to open nested archives.</param>
        /// <param name="maximumNestedDepth">Defines the maximum depth of nesting to check-in archives within archives.</param>
        /// <param name="mimeTypeDetectionCallback"></param>
        /// <returns></returns>
        public static Task<IArchive> OpenAsync(
            Stream archiveStream,
            string archiveName,
            bool openNestedArchives = true,
            int maximumNestedDepth = DefaultNestedLimit,
            MimeTypeDetectionCallback mimeTypeDetectionCallback = null,
            CancellationToken cancellationToken = default)
        {
            ArchiveEntryCallback openArchiveStreamCallback = null;
            // Declared as null first so the lambda can refer to itself when recursing into nested
            // archives; a local cannot be used inside its own initializer.
            openArchiveStreamCallback = async (outerArchiveName, entry, entryStream, remainingNestedDepth, errorHandler, token) =>
            {
                // The probes read signatures and seek back, and MIME detection reads before the
                // rewind below, so they need this seekable view. It is disposed when the callback
                // ends, after any nested archive has been fully walked.
                using var stream = new SeekableReadOnlyStreamWrapper(entryStream);

                // Without a detection callback, every non-directory entry is probed as an archive
                // whenever openNestedArchives is set.
                if (mimeTypeDetectionCallback != null)
                {
                    var (mimeType, urls) = await mimeTypeDetectionCallback(entry.Key, stream.SeekableStream, token);

                    entry.MimeType = mimeType;
                    entry.Urls = urls.ToList();

                    // A non-archive type keeps the entry and lets listing continue; only a false
                    // result stops the entry loop.
                    if (!IsArchive(entry.MimeType))
                    {
                        return true;
                    }
                }

                if (openNestedArchives)
                {
                    token.ThrowIfCancellationRequested();
                    // Rewinds because the detection callback may have read from the stream.
                    stream.SeekableStream.Seek(0, SeekOrigin.Begin);
                    // The nested level gets one less depth. Failures reported by
                    // TryOpenNestedAsync (a failed open or excessive depth) get the entry key and
                    // a slash prefixed and land in this archive's error list. Errors inside a
                    // nested archive that did open stay in that archive's own Errors.
                    entry.Archive = await TryOpenNestedAsync(stream.SeekableStream, outerArchiveName,
                        ArchiveEntry.GetFileNameFromArchiveKey(entry.Key), $"{entry.Key}/",
                        remainingNestedDepth - 1, _ => errorHandler(new ArchiveError($"{entry.Key}/{_.Key}", _.Error)),
                        openArchiveStreamCallback, token);
                }

                return true;
            };

            // The top level uses its name as both outer and inner name with an empty key prefix,
            // so its entry keys carry no prefix.
            return OpenInternalAsync(archiveStream, archiveName, archiveName, cancellationToken: cancellationToken,
                entryKeyPrefix: string.Empty, maximumNestedDepth: maximumNestedDepth, 
                entryCallback: openArchiveStreamCallback);
        }

        /// <summary>
        /// Walks the archive and its nested archives looking for an entry whose key equals
        /// archiveEntry.Key, then hands that entry's stream to entryStreamCallback. Nested keys
        /// carry their parents' keys as prefix, so a key taken from a nested listing matches at its
        /// own level.
        /// </summary>
        internal static Task<IArchive> OpenForArchiveEntryAsync(IArchiveEntry archiveEntry,
            Stream archiveStream, string archiveName, int maximumNestedDepth = DefaultNestedLimit,
            ArchiveEntryStreamCallback entryStreamCallback = null,
            CancellationToken cancellationToken = default)
        {
            ArchiveEntryCallback openArchiveStreamCallback = null;
            openArchiveStreamCallback = async (outerArchiveName, entry, entryStream, remainingNestedDepth, errorHandler, token) =>
            {
                if (archiveEntry.Key == entry.Key)
                {
                    await entryStreamCallback(entryStream, token);
                    // Returning false stops the entry loop of the archive holding the match, and
                    // the matched entry is not added to its list. Levels above continue with their
                    // remaining entries.
                    return false;
                }

                using var stream = new SeekableReadOnlyStreamWrapper(entryStream);

                // Every other non-directory entry is probed as a nested archive with no MIME
                // check, so the search reaches any level the depth budget allows.
                entry.Archive = await TryOpenNestedAsync(stream.SeekableStream, outerArchiveName,
                    ArchiveEntry.GetFileNameFromArchiveKey(entry.Key), $"{entry.Key}/",
                    remainingNestedDepth - 1, _ => errorHandler(new ArchiveError($"{entry.Key}/{_.Key}", _.Error)),
                    openArchiveStreamCallback, token);
                return true;
            };

            return OpenInternalAsync(archiveStream, archiveName, archiveName, cancellationToken: cancellationToken,
                entryKeyPrefix: string.Empty, maximumNestedDepth: maximumNestedDepth,
                entryCallback: openArchiveStreamCallback);
        }

        /// <summary>
        /// Runs the probes in a fixed order against the same stream, each starting at the same
        /// position. A probe returns null to mean "not this format or failed", and the first
        /// non-null Archive is returned. If all return null, ArchiveFormatNotSupportedException
        /// carries the errors gathered by every probe.
        /// </summary>
        private async static Task<IArchive> OpenInternalAsync(Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix = "", int maximumNestedDepth = DefaultNestedLimit, ArchiveEntryCallback entryCallback = null,
            CancellationToken cancellationToken = default)
        {
            if (archiveStream == null)
            {
                throw new ArgumentNullException(nameof(archiveStream));
            }

            var archiveErrors = new List<ArchiveError>();

            // Unsupported-format errors arise when a nested entry matches no probe. Dropping them
            // keeps ordinary non-archive entries out of the error list.
            void HandleError(ArchiveError error)
            {
                if (error.Error is ArchiveFormatNotSupportedException)
                {
                    // ignore this exception, it just signals that this format is not supported.
                }
                else
                {
                    archiveErrors.Add(error);
                }
            }

            // Runs one probe with this call's names, prefix, depth, error handler and entry
            // callback. The finally restores the stream position whether the probe returns an
            // archive, returns null or throws, so the next probe reads from the same offset.
            // Exceptions from a probe are not caught here.
            async Task<IArchive> OpenAsync(Func<Stream, string, string, string, int, Action<ArchiveError>, ArchiveEntryCallback, CancellationToken, Task<Archive>> openAsArchive)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var position = archiveStream.Position;

                try
                {
                    var archive = await openAsArchive(archiveStream, outerArchiveName, innerArchiveName, entryKeyPrefix,
                        maximumNestedDepth, HandleError, entryCallback, cancellationToken);
                    if (archive != null)
                    {
                        archive.Errors = archiveErrors;
                        return archive;
                    }
                }
                finally
                {
                    archiveStream.Seek(position, SeekOrigin.Begin);
                }

                return null;
            }

            // The order matters because the first match wins and later probes never see the
            // stream.
            var archive = await OpenAsync(TryOpenWithReaderAsync);
            if (archive != null)
            {
                return archive;
            }

            archive = await OpenAsync(TryOpenAsZipAsync);
            if (archive != null)
            {
                return archive;
            }

            archive = await OpenAsync(TryOpenAsSevenZipAsync);
            if (archive != null)
            {
                return archive;
            }

            archive = await OpenAsync(TryOpenAsBzip2Async);
            if (archive != null)
            {
                return archive;
            }

            archive = await OpenAsync(TryOpenAsXzAsync);
            if (archive != null)
            {
                return archive;
            }

            archive = await OpenAsync(TryOpenAsLzipAsync);
            if (archive != null)
            {
                return archive;
            }

            // Reached only when all six probes returned null.
            throw new ArchiveFormatNotSupportedException(archiveErrors);
        }

        /// <summary>
        /// Never throws: any failure is reported through errorHandler under innerArchiveName and
        /// null is returned. At negative depth the archive is still opened, but without an entry
        /// callback so nothing deeper is visited; the result is then discarded and a too-deep error
        /// reported. If that open fails, its exception is reported instead.
        /// </summary>
        private async static Task<IArchive> TryOpenNestedAsync(Stream archiveStream, string outerArchiveName,
            string innerArchiveName, string entryKeyPrefix, int remainingNestedDepth, Action<ArchiveError> errorHandler,
            ArchiveEntryCallback entryCallback, CancellationToken cancellationToken)
        {
            try
            {
                var archive = await OpenInternalAsync(archiveStream, outerArchiveName, innerArchiveName, entryKeyPrefix,
                    remainingNestedDepth, remainingNestedDepth < 0 ? null : entryCallback, cancellationToken);
                if (remainingNestedDepth < 0)
                {
                    errorHandler(new ArchiveError(innerArchiveName, new ArchiveNestedTooDeeplyException()));
                    return null;
                }

                return archive;
            }
            catch (Exception ex)
            {
                errorHandler(new ArchiveError(innerArchiveName, ex));
                return null;
            }
        }

        private async static Task<Archive> TryOpenAsZipAsync(Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix, int maximumNestedDepth, Action<ArchiveError> errorHandler, ArchiveEntryCallback entryCallback,
            CancellationToken cancellationToken)
        {
            var position = archiveStream.Position;

            // Zip files start with the bytes "PK" (0x50 0x4B). On a mismatch the stream is rewound
            // and null tells the caller to try the next probe.
            if (archiveStream.ReadByte() != 0x50 ||
                archiveStream.ReadByte() != 0x4b)
            {
                // Not a zip file
                archiveStream.Seek(position, SeekOrigin.Begin);
                return null;
            }

            var zipArchive = ZipArchive.Open(archiveStream, null);

            try
            {
                // One encrypted entry makes the whole result an encrypted archive with no entries,
                // before any entry stream is opened.
                if (zipArchive.Entries.Any(entry => entry.IsEncrypted))
                {
                    return new Archive(ArchiveFormat.Zip, Array.Empty<IArchiveEntry>(), true);
                }

                // Each entry is paired with its stream opener, which ProcessArchiveEntries calls
                // only for entries it passes to the callback.
                var entries = await ProcessArchiveEntries(zipArchive.Entries.Select(e => ((IEntry)e, (Func<Stream>)e.OpenEntryStream)),
                    archiveStream, outerArchiveName, innerArchiveName, entryKeyPrefix, maximumNestedDepth,
                    errorHandler, entryCallback, cancellationToken, ArchiveFormat.Zip);
                return new Archive(ArchiveFormat.Zip, entries, false);
            }
            catch (Exception ex)
            {
                // Listing or processing failures are recorded under the inner name, and null lets
                // the next probe run.
                errorHandler(new ArchiveError(innerArchiveName, ex));
                return null;
            }
        }

        /// <summary>
        /// ReaderFactory picks the format from the stream content and walks entries forward-only. A
        /// stream the factory cannot open reaches the outer catch and yields null without recording
        /// an error.
        /// </summary>
        private async static Task<Archive> TryOpenWithReaderAsync(Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix, int maximumNestedDepth, Action<ArchiveError> errorHandler, ArchiveEntryCallback entryCallback,
            CancellationToken cancellationToken)
        {
            try
            {
                // DefaultReaderOptions sets LeaveStreamOpen, so disposing the reader keeps
                // archiveStream open for the position restore and for later probes.
                using var reader = ReaderFactory.Open(archiveStream, DefaultReaderOptions);
                var archiveFormat = reader.ArchiveType.ToArchiveFormat();

                try
                {
                    var entries = await ProcessArchiveEntries(new ReaderEnumerator(reader),
                        archiveStream, outerArchiveName, innerArchiveName, entryKeyPrefix, maximumNestedDepth,
                        errorHandler, entryCallback, cancellationToken, archiveFormat);

                    // A tar whose first entry reports GZip, BZip2, LZip or Xz compression is
                    // relabelled, for example to TarGZip. An empty tar, or any other compression,
                    // stays Tar.
                    if (archiveFormat == ArchiveFormat.Tar && entries.Any())
                    {
                        archiveFormat = entries.First().CompressionType switch
                        {
                            CompressionType.GZip => ArchiveFormat.TarGZip,
                            CompressionType.BZip2 => ArchiveFormat.TarBZip2,
                            CompressionType.LZip => ArchiveFormat.TarLZip,
                            CompressionType.Xz => ArchiveFormat.TarXz,
                            _ => archiveFormat
                        };
                    }

                    return new Archive(archiveFormat, entries, false);
                }
                catch (CryptographicException)
                {
                    // Encryption detected at any entry discards the entries processed so far and
                    // reports the archive as encrypted.
                    return new Archive(archiveFormat, Array.Empty<IArchiveEntry>(), true);
                }
                catch (Exception ex)
                {
                    // Other failures are recorded, and null lets the remaining probes try the
                    // stream.
                    errorHandler(new ArchiveError(innerArchiveName, ex));
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds an ArchiveEntry for each item, applying the GZip size overrides and name
        /// fallback. Suspected bombs are reported and left out of the list. Each non-directory
        /// entry's stream is opened, passed to the callback and disposed within the same iteration,
        /// before the enumerator moves on. A false result stops enumeration and leaves that entry
        /// out.
        /// </summary>
        private async static Task<List<IArchiveEntry>> ProcessArchiveEntries(
            IEnumerable<(IEntry archiveEntry, Func<Stream> openEntryStream)> archiveItems,
            Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix, int maximumNestedDepth, Action<ArchiveError> errorHandler,
            ArchiveEntryCallback entryCallback, CancellationToken cancellationToken,
            ArchiveFormat archiveFormat)
        {
            var entries = new List<IArchiveEntry>();

            foreach (var (archiveEntry, openEntryStream) in archiveItems)
            {
                cancellationToken.ThrowIfCancellationRequested();

                // Only GZip gets overrides; every other format passes nulls.
                var (compressedSizeOverride, uncompressedSizeOverride) = await GetSizeOverridesAsync(archiveFormat,
                        archiveStream, cancellationToken);

                var entry = new ArchiveEntry(outerArchiveName, archiveEntry, entryKeyPrefix,
                    compressedSizeOverride, uncompressedSizeOverride, GetNameFallback(archiveFormat, innerArchiveName));

                cancellationToken.ThrowIfCancellationRequested();

                // The check uses the entry's sizes after any override; directories are never
                // checked. Example: 1 MB compressed and 200 MB uncompressed is reported and
                // skipped, so no callback runs.
                if (!archiveEntry.IsDirectory && IsZipBombFile(entry.CompressedSize, entry.Size))
                {
                    errorHandler(new ArchiveError(archiveEntry.Key,
                        new ArchiveEntryIsZipBombException(archiveEntry.Key, entry.CompressedSize, entry.Size)));
                    continue;
                }

                // Directories are listed but never reach the callback.
                if (!entry.IsDirectory && entryCallback != null)
                {
                    using var entryStream = openEntryStream();
                    if (!await entryCallback(outerArchiveName, entry, entryStream, maximumNestedDepth, errorHandler, cancellationToken))
                    {
                        break;
                    }
                }

                entries.Add(entry);
            }

            return entries;
        }

        private async static Task<Archive> TryOpenAsSevenZipAsync(Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix, int maximumNestedDepth, Action<ArchiveError> errorHandler, ArchiveEntryCallback entryCallback,
            CancellationToken cancellationToken)
        {
            var position = archiveStream.Position;

            // IsSevenZipFile reads from the stream. On a mismatch null is returned, and the
            // caller's finally restores the position.
            if (!SevenZipArchive.IsSevenZipFile(archiveStream))
            {
                return null;
            }

            // Reset stream position.
            archiveStream.Seek(position, SeekOrigin.Begin);

            try
            {
                var sevenZipArchive = SevenZipArchive.Open(archiveStream, DefaultReaderOptions);

                // List until encountering an encrypted file.
                var entries = new List<IArchiveEntry>();
                foreach (var entry in sevenZipArchive.Entries)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // An encrypted entry at any point discards the entries already listed.
                    if (entry.IsEncrypted)
                    {
                        return new Archive(ArchiveFormat.SevenZip, Array.Empty<IArchiveEntry>(), true);
                    }

                    // Unlike ProcessArchiveEntries, no size overrides or name fallback are passed.
                    var archiveEntry = new ArchiveEntry(outerArchiveName, entry, entryKeyPrefix);

                    if (!archiveEntry.IsDirectory)
                    {
                        if (IsZipBombFile(entry.CompressedSize, entry.Size))
                        {
                            errorHandler(new ArchiveError(entry.Key, new ArchiveEntryIsZipBombException(entry.Key, entry.CompressedSize, entry.Size)));
                            continue;
                        }

                        if (entryCallback != null)
                        {
                            using var entryStream = entry.OpenEntryStream();
                            // A false result stops the loop, and this entry is not added.
                            if (!await entryCallback(outerArchiveName, archiveEntry, entryStream, maximumNestedDepth, errorHandler, cancellationToken))
                            {
                                break;
                            }
                        }
                    }

                    entries.Add(archiveEntry);
                }

                return new Archive(ArchiveFormat.SevenZip, entries, false);
            }
            catch (Exception ex)
            {
                errorHandler(new ArchiveError(innerArchiveName, ex));
                return null;
            }
        }

        /// <summary>
        /// Single-stream bzip2 yields one entry named after the archive minus its last extension.
        /// </summary>
        private static Task<Archive> TryOpenAsBzip2Async(Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix, int maximumNestedDepth, Action<ArchiveError> errorHandler, ArchiveEntryCallback entryCallback,
            CancellationToken cancellationToken)
        {
            return TryOpenAsSingleFileArchiveAsync(archiveStream, outerArchiveName, innerArchiveName, entryKeyPrefix,
                maximumNestedDepth, errorHandler, entryCallback, BZipCompressor.IsBzip, BZipCompressor.Decompress,
                ArchiveFormat.BZip2, CompressionType.BZip2, cancellationToken);
        }

        /// <summary>
        /// Same single-entry handling for lzip streams.
        /// </summary>
        private static Task<Archive> TryOpenAsLzipAsync(Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix, int maximumNestedDepth, Action<ArchiveError> errorHandler, ArchiveEntryCallback entryCallback,
            CancellationToken cancellationToken)
        {
            return TryOpenAsSingleFileArchiveAsync(archiveStream, outerArchiveName, innerArchiveName, entryKeyPrefix,
                maximumNestedDepth, errorHandler, entryCallback, LZipCompressor.IsLzip, LZipCompressor.Decompress,
                ArchiveFormat.LZip, CompressionType.LZip, cancellationToken);
        }

        /// <summary>
        /// Same single-entry handling for xz streams.
        /// </summary>
        private static Task<Archive> TryOpenAsXzAsync(Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix, int maximumNestedDepth, Action<ArchiveError> errorHandler, ArchiveEntryCallback entryCallback,
            CancellationToken cancellationToken)
        {
            return TryOpenAsSingleFileArchiveAsync(archiveStream, outerArchiveName, innerArchiveName, entryKeyPrefix,
                maximumNestedDepth, errorHandler, entryCallback, XzCompressor.IsXz, XzCompressor.Decompress,
                ArchiveFormat.Xz, CompressionType.Xz, cancellationToken);
        }

        /// <summary>
        /// Checks the signature, then decompresses twice. The first pass only counts bytes and
        /// aborts once the bomb limits are crossed; the second, from the rewound stream, feeds the
        /// callback.
        /// </summary>
        private async static Task<Archive> TryOpenAsSingleFileArchiveAsync(Stream archiveStream, string outerArchiveName, string innerArchiveName,
            string entryKeyPrefix, int maximumNestedDepth, Action<ArchiveError> errorHandler, ArchiveEntryCallback entryCallback,
            Func<Stream, bool> isOfType, Func<Stream, Stream> decompressStream, ArchiveFormat archiveFormat,
            CompressionType compressionType, CancellationToken cancellationToken)
        {
            var position = archiveStream.Position;

            // isOfType reads from the stream. On a mismatch null is returned, and the caller
            // restores the position.
            if (!isOfType(archiveStream))
            {
                return null;
            }

            // Reset stream position.
            archiveStream.Seek(position, SeekOrigin.Begin);

            try
            {
                // Taken as the length of the whole stream, not the part remaining after the start
                // position.
                var compressedSize = archiveStream.Length;
                long uncompressedSize;

                try
                {
                    // This pass consumes the stream, which is why it is rewound below.
                    using var decompressedInputStream = decompressStream(archiveStream);
                    uncompressedSize = await GetUncompressedSize(decompressedInputStream,
                        innerArchiveName, compressedSize, cancellationToken);
                }
                catch (ArchiveEntryIsZipBombException ex)
                {
                    errorHandler(new ArchiveError(innerArchiveName, ex));
                    // An empty, non-encrypted archive counts as success in OpenInternalAsync, so
                    // no later probe tries this stream.
                    return new Archive(archiveFormat, Array.Empty<IArchiveEntry>(), false); // just ignore this archive inside the archive.
                }

                // Reset stream position.
                archiveStream.Seek(position, SeekOrigin.Begin);
                // For example, "logs.tar.xz" gives "logs.tar", which the callback can then probe
                // as a nested tar.
                var derivedArchiveEntryName = DeriveArchiveEntryName(innerArchiveName);

                var entry = new ArchiveEntry(outerArchiveName, compressionType, compressedSize,
                    $"{entryKeyPrefix}{derivedArchiveEntryName}", false, false, uncompressedSize);
                if (entryCallback != null)
                {
                    using var decompressedInputStream = decompressStream(archiveStream);
                    // The callback's result is ignored because there is only this one entry.
                    await entryCallback(outerArchiveName, entry, decompressedInputStream, maximumNestedDepth,
                            errorHandler, cancellationToken);
                }

                return new Archive(archiveFormat, new[] { entry }, false);
            }
            catch (Exception ex)
            {
                errorHandler(new ArchiveError(innerArchiveName, ex));
                return null;
            }
        }

        /// <summary>
        /// Strips the text from the last dot onward; for example, "report.pdf.bz2" becomes
        /// "report.pdf". Null or whitespace input is returned unchanged.
        /// </summary>
        private static string? DeriveArchiveEntryName(string? archiveName)
        {
            if (string.IsNullOrWhiteSpace(archiveName))
            {
                return archiveName;
            }

            var lastDotIndex = archiveName.LastIndexOf(".", StringComparison.Ordinal);
            // No dot, or only a leading dot such as ".xz", leaves the name unchanged.
            if (lastDotIndex <= 0)
            {
                return archiveName;
            }

            return archiveName.Substring(0, lastDotIndex);
        }

        /// <summary>
        /// For GZip only, the compressed size is the whole archive stream's length and the
        /// uncompressed size comes from a decompressing GZipStream over it. All other formats
        /// return two nulls.
        /// </summary>
        private static async Task<(long? compressedSize, long? uncompressedSize)> GetSizeOverridesAsync(
            ArchiveFormat archiveFormat, Stream archiveStream, CancellationToken cancellationToken)
        {
            if (archiveFormat == ArchiveFormat.GZip)
            {
                var compressedSize = archiveStream.Length;
                var uncompressedSize = await new System.IO.Compression.GZipStream(archiveStream,
                    System.IO.Compression.CompressionMode.Decompress, true).GetUncompressedFileSizeAsync();
                return (compressedSize, uncompressedSize);
            }

            return (null, null);
        }

        /// <summary>
        /// Only GZip gets a derived name, for example "data.csv.gz" becomes "data.csv"; other
        /// formats pass null to ArchiveEntry.
        /// </summary>
        private static string? GetNameFallback(ArchiveFormat archiveFormat, string archiveName)
        {
            if (archiveFormat == ArchiveFormat.GZip)
            {
                return DeriveArchiveEntryName(archiveName);
            }

            return null;
        }

        /// <summary>
        /// Reads to the end and returns the total. It throws as soon as the running total makes
        /// IsZipBombFile true, without reading the rest. Example: with compressedSize 1,000,000 it
        /// throws once the total passes 104,857,600 (ratio above 104). With 2,000,000 the total
        /// must pass 200,000,000 so the ratio exceeds 100. An empty stream returns 0.
        /// </summary>
        private static async Task<long> GetUncompressedSize(Stream input, string key, long compressedSize, CancellationToken cancellationToken)
        {
            long totalBytesRead = 0;
            int readBytes;

            while ((readBytes = await input.ReadAsync(Buffer, 0, Buffer.Length, cancellationToken)) > 0)
            {
                totalBytesRead += readBytes;

                if (IsZipBombFile(compressedSize, totalBytesRead))
                {
                    throw new ArchiveEntryIsZipBombException(key, compressedSize, totalBytesRead);
                }
            }

            return totalBytesRead;
        }

        /// <summary>
        /// Exact, case-sensitive match against the listed types; null or any other value gives
        /// false. OpenAsync uses it to skip probing entries that are not archives.
        /// </summary>
        public static bool IsArchive(string mimeType)
        {
            return mimeType switch
            {
                "application/zip" => true,
                "application/x-zip-compressed" => true,
                "application/zip-encrypted" => true,
                "application/gzip" => true,
                "application/x-gzip-compressed" => true,
                "application/tar" => true,
                "application/tar+gzip" => true,
                "application/tar+bzip" => true,
                "application/tar+bzip2" => true,
                "application/tar+lzip" => true,
                "application/tar+xz" => true,
                "application/x-7z-compressed" => true,
                "application/x-rar-compressed" => true,
                "application/x-bzip" => true,
                "application/x-bzip2" => true,
                "application/x-lzip" => true,
                "application/x-xz" => true,
                _ => false,
            };
        }

        /// <summary>
        /// A zero size on either side never flags. Both conditions are needed: 1 MB to 200 MB
        /// (ratio 200, over 100 MB) is true; 5 MB to 200 MB (ratio 40) is false; 100 KB to 50 MB
        /// (ratio 500, under 100 MB) is false.
        /// </summary>
        private static bool IsZipBombFile(long compressedSize, long uncompressedSize)
        {
            if (uncompressedSize == 0 || compressedSize == 0)
            {
                return false;
            }

            // The double division keeps the fraction, so a ratio of 100.5 counts as above 100
            // instead of truncating to 100.
            if ((double)uncompressedSize / compressedSize > ArchiveMaxCompressionFactor && uncompressedSize > ArchiveMaxUncompressedSize)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adapts a forward-only reader into (entry, opener) pairs for ProcessArchiveEntries.
        /// </summary>
        private readonly struct ReaderEnumerator : IEnumerable<(IEntry archiveEntry, Func<Stream> openEntryStream)>
        {
            private readonly IReader _Reader;

            public ReaderEnumerator(IReader reader)
            {
                _Reader = reader;
            }

            public IEnumerator<(IEntry archiveEntry, Func<Stream> openEntryStream)> GetEnumerator()
            {
                // Copied to a local because a lambda inside a struct member cannot capture this.
                var reader = _Reader;

                while (_Reader.MoveToNextEntry())
                {
                    // The opener reads the reader's current entry, so it must be called before the
                    // loop advances; ProcessArchiveEntries does this within each iteration.
                    yield return (_Reader.Entry, () => reader.OpenEntryStream());
                }
            }

            /// <summary>
            /// Only the generic enumerator is supported; enumerating through the non-generic
            /// interface throws.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => throw new NotSupportedException();
        }

        /// <summary>
        /// Given an entry key and a seekable stream, returns a MIME type and located URLs, which
        /// OpenAsync stores on the entry.
        /// </summary>
        public delegate Task<(string mimeType, IEnumerable<LocatedUrl> urls)> MimeTypeDetectionCallback(
            string fileName, Stream stream, CancellationToken cancellationToken);

        /// <summary>
        /// Receives the stream of the entry OpenForArchiveEntryAsync is looking for.
        /// </summary>
        internal delegate Task ArchiveEntryStreamCallback(Stream entryStream, CancellationToken cancellationToken);

        /// <summary>
        /// Called for each non-directory entry with its stream and remaining depth. Returning false
        /// stops that archive's entry loop, except for single-stream archives, which ignore it.
        /// </summary>
        private delegate Task<bool> ArchiveEntryCallback(
            string outerArchiveName, ArchiveEntry entry,
            Stream entryStream, int remainingNestedDepth, Action<ArchiveError> errorHandler, CancellationToken cancellationToken);
    }
}
