/*
 * Tests the mail stream wrappers and the file name helpers. Rfc2821TransparencyStream is used as a
 * writer, where a dot that begins a line gets one more dot, and as a reader, which takes it off
 * again. Both are run with chunk sizes that split line breaks and dots across calls, so state
 * carried between Write or Read calls is covered. CrLfFixReadStream is read in different sizes.
 * The FilenameAndPath checks run against a real temporary folder.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Brarebex.EvdaDor.IO;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorIOTests
    {
        /// <summary>
        /// Reads until Read returns 0; a small chunkSize forces the wrapped stream to resume
        /// mid-text on every call.
        /// </summary>
        private static string ReadAll(Stream stream, int chunkSize)
        {
            var result = new MemoryStream();
            var buffer = new byte[chunkSize];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                result.Write(buffer, 0, read);
            return Encoding.ASCII.GetString(result.ToArray());
        }

        [Theory]
        [InlineData(1, 1)]
        [InlineData(1, 3)]
        [InlineData(2, 4)]
        [InlineData(4096, 4096)]
        public void TransparencyStreamStuffsAndRemovesLeadingDots(int chunkSize, int readSize)
        {
            var encoded = new MemoryStream();
            var writer = new Rfc2821TransparencyStream(encoded);
            // The very first byte is a dot, so the start of the stream must count as a line start;
            // the dot in "c." is mid-line and stays single, while "..d" gets a third dot.
            var text = Encoding.ASCII.GetBytes(".a\r\n.b\r\nc.\r\n..d");
            for (var offset = 0; offset < text.Length; offset += chunkSize)
                writer.Write(text, offset, Math.Min(chunkSize, text.Length - offset));
            writer.Flush();
            Assert.Equal("..a\r\n..b\r\nc.\r\n...d", Encoding.ASCII.GetString(encoded.ToArray()));

            // The encoded text is read back through a new stream; read sizes 1 and 3 cut through
            // the stuffed dots.
            encoded.Position = 0;
            Assert.Equal(".a\r\n.b\r\nc.\r\n..d", ReadAll(new Rfc2821TransparencyStream(encoded), readSize));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task TransparencyStreamStuffsOnlyDotsThatStartALine(bool isAsync)
        {
            var encoded = new MemoryStream();
            var writer = new Rfc2821TransparencyStream(encoded);
            // The dot in "b\r\n." follows a line break and is stuffed, although its line continues
            // in the next write. The dot of ".e" starts a write but not a line, since "d" came
            // before, so it stays single. The null entry calls Flush between writes.
            foreach (var part in new[] { "a\r\n", "b\r\n.", "c\r\n", null, "d", ".e" })
            {
                var bytes = part == null ? null : Encoding.ASCII.GetBytes(part);
                if (bytes == null) writer.Flush();
                else if (isAsync) await writer.WriteAsync(bytes, 0, bytes.Length);
                else writer.Write(bytes, 0, bytes.Length);
            }
            Assert.Equal("a\r\nb\r\n..c\r\nd.e", Encoding.ASCII.GetString(encoded.ToArray()));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(4096)]
        public void CrLfFixReadStreamTurnsBareLineFeedsIntoCrLf(int chunkSize)
        {
            // Bare line feeds follow a and c, with a second one after c's; the existing CR LF
            // after b must not gain a second CR.
            var inner = new MemoryStream(Encoding.ASCII.GetBytes("a\nb\r\nc\n\nd"));
            Assert.Equal("a\r\nb\r\nc\r\n\r\nd", ReadAll(new CrLfFixReadStream(inner), chunkSize));

            // A shorter read after a longer one leaves part of the held bytes for the next read.
            var stream = new CrLfFixReadStream(new MemoryStream(Encoding.ASCII.GetBytes("a\nb\nc")));
            var buffer = new byte[100];
            var text = Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, 100));
            text += Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, 3));
            // The 100-byte read, the 3-byte read and the rest must join into the fully converted
            // text, whatever split the stream makes.
            Assert.Equal("a\r\nb\r\nc", text + ReadAll(stream, chunkSize));
        }

        [Fact]
        public void FileAndPathHelpers()
        {
            // A GUID-named folder avoids clashes; finally deletes it even when an assert fails.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Assert.Equal(Path.Combine(folder, "report.pdf"), FilenameAndPath.GetUniqueFilename(folder, "report.pdf"));
                File.WriteAllText(Path.Combine(folder, "report.pdf"), "");
                File.WriteAllText(Path.Combine(folder, "report(1).pdf"), "");
                // With report.pdf and report(1).pdf taken, the next free name is report(2).pdf; an
                // unused name comes back unchanged.
                Assert.Equal(Path.Combine(folder, "report(2).pdf"), FilenameAndPath.GetUniqueFilename(folder, "report.pdf"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }

            Assert.True(FilenameAndPath.IsUncPath(@"\\server\share"));
            Assert.False(FilenameAndPath.IsUncPath(@"C:\share"));
            Assert.False(FilenameAndPath.IsUncPath(null));
            Assert.True(FilenameAndPath.IsFilenameValid("report.pdf", false));
            // Names made only of dots or of a space are expected to be invalid, and with true a
            // slash is rejected.
            Assert.False(FilenameAndPath.IsFilenameValid("...", false));
            Assert.False(FilenameAndPath.IsFilenameValid(" ", false));
            Assert.False(FilenameAndPath.IsFilenameValid("a/b.pdf", true));
            Assert.Equal(@"C:\data\", FilenameAndPath.EnsureDirectorySeparatorCharOnPathEnd(@"C:\data"));
        }
    }
}
