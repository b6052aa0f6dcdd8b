/*
 * Exercises helpers of the Brarebex core library. These cover text templates (escaped
 * placeholders, conditions and loops), mail bodies that embed images, XSLT transforms with an
 * extension object, and BinaryWriter/BinaryReader round trips. Further tests cover duration and
 * localized enum text, X.500 name parts, async semaphore and wait-handle waits, collection,
 * dictionary, byte-array and gzip helpers, and a Razor-style page. xUnit builds a new instance for
 * every test, so the _Folder initializer gives each test its own temporary directory, and Dispose
 * removes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Brarebex;
using Brarebex.Collections.Generic;
using Brarebex.Security.Cryptography.X509Certificates;
using Brarebex.Text;
using Brarebex.Threading;
using Xunit;

[assembly: LocalizationBaseName("Security.Tests.Net48.Localization")]

namespace Security.Tests
{
    /// <summary>
    /// Light is looked up under its default resource name, and Dark names a resource the tests
    /// expect not to exist. Plain has no Localizable attribute, so its description is null.
    /// </summary>
    public enum Shade
    {
        [Localizable(true)] Light,
        [Localizable(true, ResourceName = "Shade_Missing")] Dark,
        Plain,
    }

    public class BrarebexCoreTests : IDisposable
    {
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
        /// <summary>
        /// A base64 DER certificate, loaded to test how certificates are written and read back.
        /// </summary>
        private const string Certificate = "MIIBdDCCARmgAwIBAgIUFnOLwwJ/3jxEr9p2AdB2AH5IbakwCgYIKoZIzj0EAwIwDzENMAsGA1UEAwwEVGVzdDAeFw0yNjEyMTMxNjMyNTZaFw0zNjEyMTAxNjMyNTZaMA8xDTALBgNVBAMMBFRlc3QwWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAATzTf32tZuKwnEdIL/Y/howRow2N2vijVGe9iHgJaXtNDAC9c9987wqdIcG106CBC8G/svN31V3pSW/3SuK+9X1o1MwUTAdBgNVHQ4EFgQUQQrq//Y6S+/z6T5W50BbiV+EGMAwHwYDVR0jBBgwFoAUQQrq//Y6S+/z6T5W50BbiV+EGMAwDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNJADBGAiEA/6dM+LwcjxNNjNkQna+tAGi5pYSQygLcVWNZsEOtVOcCIQCoecydwx0TzzjYAXHiPRgzZXOVcPSVxphasGW4CMF9zA==";
        /// <summary>
        /// Created in the field initializer, so the directory exists before any test body runs.
        /// </summary>
        private readonly string _Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_Folder, true);

        [Fact]
        public void ProcessesPlaceholderConditionAndLoopTemplates()
        {
            // N holds markup to show escaping, a and b drive the conditions, and c is a loop
            // source. d holds text that looks like a placeholder, to show that loop values are not
            // expanded again.
            var values = new ReplacementCollection { { "N", "<b>" }, { "a", true }, { "b", false }, { "c", new[] { 1, 2 } }, { "d", new[] { "{N}" } } };

            // Placeholder values are HTML-encoded, so "<b>" becomes "&lt;b&gt;".
            Assert.Equal("Hi &lt;b&gt;!", TemplateManager.ProcessTemplate("Hi {N}!", values));
            // An unknown placeholder prints "(null)" instead of failing.
            Assert.Equal("Hi (null)!", TemplateManager.ProcessTemplate("Hi {x}!", values));
            // Directive lines drop out together with their line breaks, while body lines keep
            // theirs. "[IF a, b]" takes the ELSE branch, because b is false although a is true.
            Assert.Equal("yes\r\nno\r\n", TemplateManager.ProcessTemplate("[IF a]\r\nyes\r\n[ELSE]\r\nno\r\n[ENDIF]\r\n[IF a, b]\r\nyes\r\n[ELSE]\r\nno\r\n[ENDIF]\r\n", values));
            // Inside a loop, the line break before [ENDFOREACH] is not repeated, so the two items
            // come out without separators.
            Assert.Equal("<li>1</li><li>2</li>", TemplateManager.ProcessTemplate("[FOREACH i IN c]\r\n<li>{i}</li>\r\n[ENDFOREACH]", values));
            // Line breaks inside the loop body, including the nested IF's, are dropped, which
            // gives "y1y2". The loop value "{N}" is inserted literally instead of becoming
            // "&lt;b&gt;".
            Assert.Equal("y1y2<li>{N}</li>", TemplateManager.ProcessTemplate("[FOREACH i IN c]\r\n[IF a]\r\ny\r\n[ENDIF]{i}\r\n[ENDFOREACH][FOREACH i IN d]\r\n<li>{i}</li>\r\n[ENDFOREACH]", values));
            // A condition on an unknown name throws, unlike an unknown placeholder, which prints
            // "(null)".
            Assert.Throws<InvalidOperationException>(() => TemplateManager.ProcessTemplate("[IF x]\nyes\n[ENDIF]", values));
        }

        [Fact]
        public void MailTemplateEmbedsImagesAndXsltTemplateTransforms()
        {
            File.WriteAllBytes(Path.Combine(_Folder, "logo.png"), Png);
            var values = new ReplacementCollection { { "N", "<b>" } };
            var images = new List<ImageReference>();

            // images.Add receives each image the body references, and the lambda maps an src name
            // to a file under _Folder. The src is then rewritten to the cid: of that image.
            var html = new MailTemplate { BodyTemplate = "<p>{N}</p><img src=\"logo.png\">" }.CreateHtmlBody(values, images.Add, name => Path.Combine(_Folder, name));

            Assert.Equal($"<p>&lt;b&gt;</p><img src=\"cid:{Assert.Single(images).ContentId}\">", html);
            Assert.Equal(Path.Combine(_Folder, "logo.png"), images[0].Filename);
            // The text body does not HTML-encode, so "<b>" stays as it is.
            Assert.Equal("Hi <b>", new MailTemplate { BodyTemplate = "Hi {N}" }.CreateTextBody(values));

            var file = Path.Combine(_Folder, "upper.xslt");
            // The stylesheet calls e:Upper in the urn:ext namespace, which binds to
            // UpperExtension.Upper through the matching Namespace.
            File.WriteAllText(file, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:e=\"urn:ext\">"
                + "<xsl:output method=\"text\"/><xsl:template match=\"/a\"><xsl:value-of select=\"e:Upper(.)\"/></xsl:template></xsl:stylesheet>");
            var output = new StringBuilder();
            // Fragment conformance is used because a text-method transform writes bare text with
            // no root element.
            using (var writer = XmlWriter.Create(output, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
            {
                TemplateManager.OpenTemplate<XsltTemplate>(file).Transform(XmlReader.Create(new StringReader("<a>mail</a>")), writer, new UpperExtension());
            }

            Assert.Equal("MAIL", output.ToString());
        }

        [Fact]
        public void BinaryHelpersRoundTripAndRejectTruncatedData()
        {
            using var certificate = new X509Certificate2(Convert.FromBase64String(Certificate));
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // Version 2 is written, and EnsureVersion(3) accepts it because 2 is not above the
            // maximum 3. It then returns the stored 2.
            writer.WriteVersion(2);
            writer.WriteOptional<int>(5, (w, v) => w.Write(v));
            // A null optional is written as well, and the reader later fills it from its fallback.
            writer.WriteOptional<int>(null, (w, v) => w.Write(v));
            writer.Write(new DateTime(2024, 2, 29, 13, 0, 0));
            writer.Write(TimeSpan.FromMinutes(90));
            writer.WriteBuffer(new byte[] { 1, 2, 3 });
            writer.WriteArray(new[] { "a", "b" }, (w, v) => w.Write(v));
            writer.Write(certificate);
            // A null certificate is written last. The reader reaches it after the non-null one.
            writer.Write((X509Certificate2)null);
            stream.Position = 0;

            var reader = new BinaryReader(stream);
            Assert.Equal(2, reader.EnsureVersion(3));
            Assert.Equal(5, reader.ReadOptional(r => r.ReadInt32()));
            // This optional was written as null, so the fallback factory supplies -1.
            Assert.Equal(-1, reader.ReadOptional(r => r.ReadInt32(), () => -1));
            Assert.Equal(new DateTime(2024, 2, 29, 13, 0, 0), reader.ReadDateTime());
            Assert.Equal(TimeSpan.FromMinutes(90), reader.ReadTimeSpan());
            Assert.Equal(new byte[] { 1, 2, 3 }, reader.ReadBuffer());
            Assert.Equal(new[] { "a", "b" }, reader.ReadArray(r => r.ReadString()));
            Assert.Equal(certificate.Thumbprint, reader.ReadCertificate().Thumbprint);
            // Reading the null certificate with isOptional false throws instead of returning null.
            Assert.Throws<InvalidOperationException>(() => reader.ReadCertificate(isOptional: false));

            // A stream holding only the version 4 is above the maximum 3, so EnsureVersion throws.
            Assert.Throws<InvalidOperationException>(() => new BinaryReader(new MemoryStream(new byte[] { 4 })).EnsureVersion(3));
            // The first four bytes give a buffer length of 10, but only 2 bytes follow, so
            // ReadBuffer throws instead of returning a short array.
            Assert.Throws<EndOfStreamException>(() => new BinaryReader(new MemoryStream(new byte[] { 10, 0, 0, 0, 1, 2 })).ReadBuffer());
        }

        [Fact]
        public void WritesDurationTextAndLocalizedEnumText()
        {
            // 400 days is shown as one year and one month; the remaining days are not shown.
            Assert.Equal("1 year, 1 month", TimeSpan.FromDays(400).ConvertToDurationText());
            Assert.Equal("2 hours", TimeSpan.FromHours(2).ConvertToDurationText());
            Assert.Equal("1 second", TimeSpan.FromMilliseconds(10).ConvertToDurationText(true));
            Assert.Equal("infinite", TimeSpan.MaxValue.ConvertToDurationText());

            Assert.Equal("light shade", EnumHelper.GetLocalizedDescription(Shade.Light));
            Assert.Null(EnumHelper.GetLocalizedDescription(Shade.Plain));
            // The exception carries the resource name taken from the attribute on Dark.
            Assert.Equal("Shade_Missing", Assert.Throws<ResourceNotFoundException>(() => EnumHelper.GetLocalizedDescription(Shade.Dark)).ResourceName);
        }

        [Fact]
        public void ReadsX500NameParts()
        {
            // This name has no CN, so GetDisplayName falls back to the organization.
            var organization = new X500DistinguishedName("O=Acme, C=DE");
            Assert.Equal("Acme", organization.GetOrganization());
            Assert.Equal("Acme", organization.GetDisplayName());

            // The quoted CN keeps its comma as part of one value, and SERIALNUMBER is read as a
            // separate part.
            var person = new X500DistinguishedName("CN=\"Doe, John\", SERIALNUMBER=42, O=Acme");
            Assert.Equal("Doe, John", person.GetDisplayName());
            Assert.Equal("42", person.GetSerialNumber());
        }

        [Fact]
        public async Task AsyncSemaphoreLimitsAndWaitOneAsyncCompletes()
        {
            var semaphore = new AsyncSemaphore(1);
            // With a count of 1, the first wait completes at once, and the second stays pending
            // until Release.
            Assert.True(semaphore.WaitAsync("a").IsCompleted);
            var second = semaphore.WaitAsync("b");
            Assert.False(second.IsCompleted);
            semaphore.Release();
            // The 5-second delay only bounds the test. Assert.Same proves that the semaphore task
            // finished first.
            Assert.Same(second, await Task.WhenAny(second, Task.Delay(5000)));

            using var handle = new ManualResetEvent(false);
            // WaitOneAsync gives true when the handle is set, and false when the timeout passes,
            // as the 50 ms wait below shows.
            var wait = handle.WaitOneAsync(TimeSpan.FromSeconds(10), CancellationToken.None);
            Assert.False(wait.IsCompleted);
            handle.Set();
            Assert.True(await wait);
            Assert.False(await new ManualResetEvent(false).WaitOneAsync(TimeSpan.FromMilliseconds(50), CancellationToken.None));

            // Cancelling the wait leaves the handle as it was.
            using var unsignaled = new ManualResetEvent(false);
            var cancellation = new CancellationTokenSource();
            var cancelled = unsignaled.WaitOneAsync(TimeSpan.FromSeconds(10), cancellation.Token);
            cancellation.Cancel();
            await Assert.ThrowsAnyAsync<Exception>(() => cancelled);
            Assert.False(unsignaled.WaitOne(200));
        }

        [Fact]
        public async Task CollectionDictionaryByteArrayAndGZipHelpers()
        {
            var sorted = new List<int> { 1, 5 };
            // The list is kept sorted: 3 goes between 1 and 5, and 7 goes at the end. The
            // duplicate 3 in the input is added once, and the call returns true because something
            // was added; adding the existing 5 returns false.
            Assert.True(sorted.AddIfNotExists(new[] { 3, 7, 3 }));
            Assert.False(sorted.AddIfNotExists(5));
            Assert.Equal(new[] { 1, 3, 5, 7 }, sorted);
            // The predicate removes 5 and 7, leaving {1, 3}. With checkForDuplicates, 1 is skipped
            // and 2 is appended at the end without sorting.
            sorted.Remove(x => x > 4);
            sorted.AddRange(new[] { 1, 2 }, checkForDuplicates: true);
            Assert.Equal(new[] { 1, 3, 2 }, sorted);

            var lists = new Dictionary<string, List<int>>();
            // Pairs are grouped into one list per key in input order, so "a" gets [1, 3].
            lists.AddRange(new[] { ("a", 1), ("b", 2), ("a", 3) });
            Assert.Equal(new[] { 1, 3 }, lists["a"]);
            // TryRemove hands back the list it removed.
            Assert.True(lists.TryRemove("b", out var removed));
            Assert.Equal(new[] { 2 }, removed);
            // SafeGet returns the given fallback 4 for a missing key.
            Assert.Equal(4, new Dictionary<string, int>().SafeGet("x", 4));

            // Append concatenates the arrays into {0A, FF, 01, 02, 03}. The hex text is uppercase
            // with no separators, and {2, 3} starts at index 3.
            var data = new byte[] { 0x0A, 0xFF }.Append(new byte[] { 1, 2 }, new byte[] { 3 });
            Assert.Equal("0AFF010203", data.ToHexString());
            Assert.Equal(3, data.IndexOf(new byte[] { 2, 3 }));
            Assert.Equal(-1, data.IndexOf(new byte[] { 3, 2 }));

            var compressed = new MemoryStream();
            using (var gzip = new GZipStream(compressed, CompressionMode.Compress, true)) { gzip.Write(new byte[1000], 0, 1000); }
            compressed.Position = 0;
            // The uncompressed size of a real gzip stream is 1000. The five bytes above are not
            // gzip, so the size is -1 and no exception is thrown.
            Assert.Equal(1000, await new GZipStream(compressed, CompressionMode.Decompress).GetUncompressedFileSizeAsync());
            Assert.Equal(-1, await new GZipStream(new MemoryStream(data), CompressionMode.Decompress).GetUncompressedFileSizeAsync());
        }

        [Fact]
        public void RazorTemplateRendersImagesRawTextAndBody()
        {
            File.WriteAllBytes(Path.Combine(_Folder, "logo.png"), Png);
            var mail = new MailProperties();
            var output = new StringWriter();
            var page = new Page();
            // The model "<b>", the writer, a body callback returning "body", the mail properties
            // that collect embedded images, HTML content type and _Folder as the image folder are
            // passed here.
            page.Initialize("<b>", output, () => "body", null, mail, TemplateContentType.Html, null, true, _Folder);

            page.Execute();

            // Only the file image is mapped; the byte-array image rendered as a data URI is
            // inlined and not mapped.
            var contentId = Assert.Single(mail.GetContentIdMappings()).Value.contentId;
            // Model text and the attribute value are encoded, while Raw output is not. The file
            // image becomes a cid: reference with alt and title from its name and width from the
            // anonymous object, and RenderBody inserts the callback's text.
            Assert.Equal($"<p>&lt;b&gt;</p> title=\"&lt;b&gt;\"<hr><img src=\"cid:{contentId}\" alt=\"Logo\" title=\"Logo\" width=\"10\" >"
                + $"<img src=\"data:image/png;base64,{Convert.ToBase64String(Png)}\" alt=\"Dot\" title=\"Dot\" >body", output.ToString());
            // The mapping is keyed by file name, and its stream factory takes a resolver that
            // locates the file.
            using var image = mail.GetContentIdMappings()["logo.png"].stream(name => Path.Combine(_Folder, name));
            Assert.Equal("logo.png", image.Name);
            Assert.Equal(Png, image.Stream.GetAllBytes());
        }

        /// <summary>
        /// Execute calls the page helpers in the same order as their output appears in the expected
        /// string of the test above.
        /// </summary>
        private sealed class Page : InternalRazorTemplate<string>
        {
            public override void Execute()
            {
                WriteLiteral("<p>");
                Write(Model);
                WriteLiteral("</p>");
                // The Model value part of the attribute comes out HTML-encoded in the expected
                // output.
                WriteAttribute("title", Tuple.Create(" title=\"", 0), Tuple.Create("\"", 0), Tuple.Create(Tuple.Create("", 0), Tuple.Create<object, int>(Model, 0), false));
                Write(Raw("<hr>"));
                Write(EmbedImage("logo.png", "Logo", new { width = 10 }));
                Write(EmbedImage(Png, "Dot", renderMode: ImageRenderMode.DataUri));
                Write(RenderBody());
            }
        }

        /// <summary>
        /// Namespace must match the stylesheet's xmlns:e so that e:Upper resolves to Upper.
        /// </summary>
        public sealed class UpperExtension : IXmlTransformExtension
        {
            public string Namespace => "urn:ext";

            public string Upper(string text) => text.ToUpperInvariant();
        }
    }
}
