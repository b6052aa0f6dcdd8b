using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Brarebex.EvdaDor.Mime.Detection;
using Brarebex.EvdaDor.Mime.Urls;
using SharpCompress.Common;
using SharpCompress.Compressors.BZip2;
using SharpCompress.Writers.Zip;
using Xunit;

namespace Security.Tests
{
    public class MimeDetectionTests
    {
        private static Task<MimeDetectionResult> Detect(byte[] data, string declaredMimeType) =>
            MimeDetector.DetectAsync("file", new MemoryStream(data), declaredMimeType);

        private static byte[] Bytes(string text) => Encoding.UTF8.GetBytes(text);

        private static byte[] At(int offset, byte[] magic, int length = 1024)
        {
            var data = new byte[Math.Max(length, offset + magic.Length)];
            magic.CopyTo(data, offset);
            return data;
        }

        private static byte[] Bzip2(byte[] data)
        {
            var stream = new MemoryStream();
            using (var bzip2 = new BZip2Stream(stream, SharpCompress.Compressors.CompressionMode.Compress, false))
            {
                bzip2.Write(data, 0, data.Length);
            }
            return stream.ToArray();
        }

        [Fact]
        public async Task DetectsTypesByMagicBytes()
        {
            // A ustar header for a.txt of one byte, its data block and the two closing blocks.
            var tar = At(0, Bytes("a.txt"), 2048);
            Bytes("00000000001\0").CopyTo(tar, 124);
            Bytes("ustar\u000000").CopyTo(tar, 257);
            tar[512] = (byte)'a';

            var samples = new (byte[] Data, string Declared, string Expected)[]
            {
                (At(0, new byte[] { 0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C }), "application/octet-stream", "application/x-7z-compressed"),
                (At(0, Bytes("Rar!\x1A\a\0")), "application/octet-stream", "application/x-rar-compressed"),
                (At(0, new byte[] { 0x60, 0xEA }), "application/octet-stream", "application/x-arj"),
                (At(0, new byte[] { 0x78, 0x9F, 0x3E, 0x22 }), "application/octet-stream", "application/ms-tnef"),
                (At(0, Bytes("FLV\x01")), "application/octet-stream", "video/x-flv"),
                (At(4, Bytes("ftypisom")), "application/octet-stream", "video/mp4"),
                (At(0x8001, Bytes("CD001"), 0x9000), "application/octet-stream", "application/x-iso9660-image"),
                (new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Bytes("hello")).ToArray(), "application/octet-stream", "text/plain"),
                (Bytes(@"{\rtf1 hello}"), "text/plain", "text/richtext"),
                (Bzip2(Bytes("hello")), "application/octet-stream", "application/x-bzip2"),
                (Bzip2(tar), "application/octet-stream", "application/tar+bzip2"),
                (Bytes("\0**ACE**"), "application/octet-stream", "application/x-ace-compressed"),
            };

            foreach (var (data, declared, expected) in samples)
            {
                Assert.Equal(expected, (await Detect(data, declared)).MimeType);
            }
        }

        [Fact]
        public async Task DetectsOfficeOpenXmlAndOpenDocument()
        {
            const string oleNs = "xmlns:o='urn:schemas-microsoft-com:office:office'";
            byte[] Docx(string body, string target = "word/document.xml") => ArchivesTests.Zip(CompressionLevel.Optimal,
                ("[Content_Types].xml", Bytes("<Types xmlns='http://schemas.openxmlformats.org/package/2006/content-types'>" +
                    "<Override PartName='/word/document.xml' ContentType='application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml'/></Types>")),
                ("_rels/.rels", Bytes("<Relationships xmlns='http://schemas.openxmlformats.org/package/2006/relationships'><Relationship Id='r1' " +
                    $"Type='http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument' Target='{target}'/></Relationships>")),
                ("word/document.xml", Bytes($"<document {oleNs}>{body}</document>")));

            Assert.Equal("application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml",
                (await Detect(Docx(""), "application/zip")).MimeType);
            Assert.Equal("application/vnd.ms-word.document.oleObject.main+xml",
                (await Detect(Docx("<o:OLEObject/>"), "application/zip")).MimeType);
            Assert.Equal("application/vnd.ms-word.document.oleObject.main+xml",
                (await Detect(Docx("<o:OLEObject/>", "/word/document.xml"), "application/zip")).MimeType);

            var odt = new MemoryStream();
            using (var zip = new ZipWriter(odt, new ZipWriterOptions(CompressionType.None)))
            {
                zip.Write("mimetype", new MemoryStream(Bytes("application/vnd.oasis.opendocument.text")), DateTime.Now);
                zip.Write("content.xml", new MemoryStream(Bytes("<office:document-content/>")), DateTime.Now);
            }
            Assert.Equal("application/vnd.oasis.opendocument.text", (await Detect(odt.ToArray(), "application/x-zip-compressed")).MimeType);
            Assert.Equal("application/zip", (await Detect(At(30, Bytes("mimetypeapplication/vnd.oasis.opendocument.text")), "application/zip")).MimeType);
        }

        [Fact]
        public async Task FindsUrlsInText()
        {
            MimeDetectionResult html = await Detect(Bytes("<a href='http://x.y/a'>l</a>"), "text/html");
            Assert.Equal("text/html", html.MimeType);
            LocatedUrl link = html.Urls.Single();
            Assert.Equal(("x.y", "/a"), (link.Url.Host, link.Url.Path));
            Assert.Equal((9, "a", "href"), (((HtmlUrlLocation)link.Location).StartIndex, ((HtmlUrlLocation)link.Location).Tag, ((HtmlUrlLocation)link.Location).Attribute));

            MimeDetectionResult text = await Detect(Bytes("see http://x.y/b."), "text/plain");
            Assert.Equal("text/plain", text.MimeType);
            Assert.Equal(("http://x.y/b", 4), (text.Urls.Single().Url.OriginalUrl, ((PlaintextUrlLocation)text.Urls.Single().Location).StartIndex));

            MimeDetectionResult calendar = await Detect(Bytes("BEGIN:VCALENDAR\r\nURL:http://x.y/c\r\nEND:VCALENDAR\r\n"), "text/plain");
            Assert.Equal("text/calendar", calendar.MimeType);
            Assert.Equal("http://x.y/c", calendar.Urls.Single().Url.OriginalUrl);
        }

        [Fact]
        public void QuotesChildProcessArgumentsTheWindowsWay()
        {
            Process child = null;
            using (new NamedPipeProcess("pipe", "key", new[] { "a\\\"b", "plain" }, process => child = process))
            {
                Assert.Equal(" key pipe \"a\\\\\\\"b\" plain", child.StartInfo.Arguments);
            }
        }
    }
}
