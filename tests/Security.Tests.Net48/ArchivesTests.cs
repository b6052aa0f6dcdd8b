/*
 * Tests an archive-reading library on zip and gzip data built in memory. Zip packs (name, bytes)
 * pairs into a zip image, and Open hands the image to Archive.OpenAsync under the name outer.zip.
 * The tests check how entries are listed, how a nested archive is opened with keys prefixed by its
 * entry name, and how a MIME callback decides which entries to open. They also check the sizes
 * reported for a gzip file, that unrecognised bytes are rejected, that an oversized entry is
 * reported as an error and dropped, and that encryption is detected from header flags.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Brarebex.EvdaDor.Archives;
using Brarebex.EvdaDor.Archives.Exceptions;
using Brarebex.EvdaDor.Mime.Urls;
using Xunit;

namespace Security.Tests
{
    public class ArchivesTests
    {
        /// <summary>
        /// The archive must be disposed before ToArray, because disposing it writes the central
        /// directory. leaveOpen is true so that the MemoryStream can still be read after that.
        /// </summary>
        internal static byte[] Zip(CompressionLevel level, params (string Name, byte[] Data)[] files)
        {
            var stream = new MemoryStream();
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (var (name, data) in files)
                {
                    // In Create mode only one entry stream may be open at a time, so each entry
                    // stream is disposed before the next CreateEntry call.
                    using var entry = zip.CreateEntry(name, level).Open();
                    entry.Write(data, 0, data.Length);
                }
            }
            return stream.ToArray();
        }

        private static Task<IArchive> Open(byte[] data) => Archive.OpenAsync(new MemoryStream(data), "outer.zip");

        [Fact]
        public async Task ListsEntriesOfNestedArchives()
        {
            byte[] inner = Zip(CompressionLevel.Optimal, ("b.txt", Encoding.ASCII.GetBytes("b")));
            IArchive archive = await Open(Zip(CompressionLevel.Optimal, ("a.txt", Encoding.ASCII.GetBytes("a")), ("inner.zip", inner)));

            Assert.Equal(ArchiveFormat.Zip, archive.ArchiveFormat);
            Assert.Equal(new[] { "a.txt", "inner.zip" }, archive.Entries.Select(e => e.Key));
            // a.txt is not an archive, so its entry has no nested archive.
            Assert.Null(archive.Entries.First().Archive);
            Assert.Equal("inner.zip/b.txt", archive.Entries.Last().Archive.Entries.Single().Key);
            Assert.Empty(archive.Errors);
        }

        [Fact]
        public async Task OpensOnlyEntriesDetectedAsArchivesAndMeasuresGzip()
        {
            byte[] inner = Zip(CompressionLevel.Optimal, ("b.txt", Encoding.ASCII.GetBytes("b")));
            byte[] outer = Zip(CompressionLevel.Optimal, ("a.zip", inner), ("inner.zip", inner));
            // Both entries hold the same zip bytes. Only the entry the callback reports as a zip
            // MIME type is opened, and a.zip, reported as text/plain, is listed but not opened.
            IArchive archive = await Archive.OpenAsync(new MemoryStream(outer), "outer.zip", mimeTypeDetectionCallback: (name, stream, token) =>
                Task.FromResult((name == "inner.zip" ? "application/x-zip-compressed" : "text/plain", Enumerable.Empty<LocatedUrl>())));

            Assert.Equal(new[] { "text/plain", "application/x-zip-compressed" }, archive.Entries.Select(e => e.MimeType));
            Assert.Null(archive.Entries.First().Archive);
            Assert.Equal("inner.zip/b.txt", archive.Entries.Last().Archive.Entries.Single().Key);

            var gzip = new MemoryStream();
            using (var compressor = new GZipStream(gzip, CompressionMode.Compress, true))
            {
                compressor.Write(Encoding.ASCII.GetBytes(new string('a', 5000)), 0, 5000);
            }
            IArchive single = await Archive.OpenAsync(new MemoryStream(gzip.ToArray()), "a.txt.gz");
            Assert.Equal(ArchiveFormat.GZip, single.ArchiveFormat);
            // For a single-file gzip, the key is the archive name without ".gz". Size is the
            // uncompressed 5000 bytes, and CompressedSize is the whole gzip stream length.
            Assert.Equal(("a.txt", 5000L, gzip.Length), (single.Entries.Single().Key, single.Entries.Single().Size, single.Entries.Single().CompressedSize));
        }

        [Fact]
        public async Task RejectsUnknownBombAndEncryptedContent()
        {
            var random = new byte[4096];
            new Random(1).NextBytes(random);
            // 4096 random bytes from a fixed seed match no known format, so opening the archive
            // fails as a whole.
            await Assert.ThrowsAsync<ArchiveFormatNotSupportedException>(() => Open(random));

            // 101 MiB of zeros (105,906,176 bytes) compresses to very little. The entry is left
            // out of Entries and reported in Errors under its name, and the open itself does not
            // fail.
            IArchive bomb = await Open(Zip(CompressionLevel.Optimal, ("zeros.bin", new byte[101 * 1024 * 1024])));
            Assert.Empty(bomb.Entries);
            Assert.Equal("zeros.bin", bomb.Errors.Single().Key);
            Assert.IsType<ArchiveEntryIsZipBombException>(bomb.Errors.Single().Error);

            // Sets the "encrypted" flag in the local and the central header of the only entry.
            byte[] encrypted = Zip(CompressionLevel.NoCompression, ("a.txt", Encoding.ASCII.GetBytes("secret")));
            // Offset 6 of the first local file header is the low byte of its general-purpose
            // flags, and bit 0 marks encryption. In the central header found by its signature, the
            // same flags sit at offset 8.
            encrypted[6] |= 1;
            encrypted[IndexOf(encrypted, new byte[] { 0x50, 0x4b, 0x01, 0x02 }) + 8] |= 1;
            Assert.True((await Open(encrypted)).IsEncrypted);
        }

        /// <summary>
        /// Tries each start offset from 0 to data.Length - part.Length - 1 by comparing Skip/Take
        /// slices. First throws when no offset matches. A central header is never the last bytes of
        /// a zip, because the end record follows it.
        /// </summary>
        private static int IndexOf(byte[] data, byte[] part) =>
            Enumerable.Range(0, data.Length - part.Length).First(i => data.Skip(i).Take(part.Length).SequenceEqual(part));
    }
}
