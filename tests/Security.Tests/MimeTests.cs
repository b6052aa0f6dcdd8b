/*
 * Checks how Word and PDF content types are classified and how Url parses input. The Url tests
 * cover splitting into user info, host, port, path, query and fragment, and decoding HTML entities
 * when converting to System.Uri.
 */
using System;
using Brarebex.EvdaDor.Mime;
using Brarebex.EvdaDor.Mime.Urls;
using Xunit;

namespace Security.Tests
{
    public class MimeTests
    {
        [Fact]
        public void ClassifiesOfficeAndPdfTypes()
        {
            Assert.True(OfficeDocument.IsWordDocument("application/legacyofficedocument", "x.DOC"));
            Assert.False(PdfDocument.IsPdfDocument("application/encrypted+pdf"));
        }

        [Fact]
        public void ParsesUrlIntoParts()
        {
            Assert.True(Url.TryParse("http://u:p:q@example.com:8080/a/b?x=1#f", out var url));
            // Only the first colon in the user info separates username from password, so "p:q"
            // stays whole.
            Assert.Equal(("u", "p:q", "example.com", 8080), (url.Username, url.Password, url.Host, url.Port));
            Assert.Equal(("/a/b", "?x=1", "#f"), (url.Path, url.Query, url.Fragment));
        }

        [Fact]
        public void ConvertToUriDecodesHtmlEntities()
        {
            Assert.True(Url.TryParse("http://example.com/a?x=1&amp;y=2", out var url));
            Assert.True(url.TryConvertToUri(true, out Uri uri));
            Assert.Equal("?x=1&y=2", uri.Query);
        }
    }
}
