/*
 * Tests the web-portal upload code in WebPortalFileUploadServiceBase against local HTTP endpoints.
 * The first test runs a loopback server that returns a correlation token from one endpoint and
 * records the single file upload sent to a second. It then checks the headers, the Content-Range,
 * the multipart form body and the download URL taken from the response. The second test calls the
 * on-premises upload directly with a message handler that records each part. This shows how a
 * stream is split by the slot's part size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brarebex.EvdaDor.WebPortal;
using Brarebex.Net;
using Security.Tests.Helpers;
using Xunit;

namespace Security.Tests
{
    public class EvdaDorWebPortalTests
    {
        /// <summary>
        /// Supplies the fixed upload URL and shared secret that the base class needs, so no tenant
        /// lookup is involved.
        /// </summary>
        private sealed class UploadService : WebPortalFileUploadServiceBase
        {
            private readonly Uri _Url;

            public UploadService(Uri url) => _Url = url;

            protected override Uri GetWebPortalUploadUrl(int tenantId) => _Url;

            protected override string SharedSecret => "s3cret";
        }

        [Fact]
        public async Task UploadsLargeFileThroughTheLegacyPortalEndpoint()
        {
            var uploads = new List<(string Secret, string Sender, string Token, string Range, string Body)>();
            // The handler returns a status code and a body for each path. The token endpoint hands
            // out "tok1", and the file endpoint records the headers and form body and answers with
            // a download URL and a new token.
            using var portal = new LoopbackHttpServer((request, body) =>
            {
                switch (request.Url.AbsolutePath)
                {
                    case "/portal/api/upload/CorrelationToken":
                        return (200, "{\"correlationToken\":\"tok1\"}");
                    case "/portal/api/upload/file":
                        uploads.Add((request.Headers["SharedSecret"], request.Headers["Sender"], request.Headers["CorrelationToken"], request.Headers["Content-Range"], body));
                        return (200, "{\"files\":[{\"url\":\"https://portal.example.com/d/42?k=1\",\"correlationToken\":\"tok2\"}]}");
                    default:
                        return (404, null);
                }
            });

            // Ten bytes go up in one request, so the recorded Content-Range below is "bytes
            // 0-9/10", where the end byte is inclusive.
            var url = await new UploadService(new Uri(portal.BaseAddress, "portal")).UploadFileAsync(new MemoryStream(Encoding.ASCII.GetBytes("0123456789")), "report.pdf", 1,
                EmailAddress.Parse("alice@example.com"), false, true, null, false, false, null, null, CancellationToken.None, "example.com");

            // The returned URL comes from the url of the first entry in the files array of the
            // upload response.
            Assert.Equal(new Uri("https://portal.example.com/d/42?k=1"), url);
            var upload = Assert.Single(uploads);
            // The correlation token sent with the file is the one the token endpoint gave out,
            // which shows the token request comes first.
            Assert.Equal(("s3cret", "alice@example.com", "tok1", "bytes 0-9/10"), (upload.Secret, upload.Sender, upload.Token, upload.Range));
            // The form's lines end with the platform's newline.
            var body = upload.Body.Replace("\r\n", "\n");
            Assert.Contains("name=AffectedDomain\n\nexample.com\n", body);
            Assert.Contains("filename=\"report.pdf\"\nContent-Type: application/octet-stream;\n\n0123456789\n--", body);
        }

        [Fact]
        public async Task UploadsFileInPartsToTheOnPremisesPortalWithoutProgressCallback()
        {
            var parts = new List<string>();
            // With a part size of 4 and 10 bytes, the stream goes in three requests covering bytes
            // 0-3, 4-7 and 8-9, and the last part is shorter.
            await WebPortalFileUploadServiceBase.UploadToOnPremisesWebPortal(new FileSlotInformation { FileId = "f1", PartSize = 4 }, new MemoryStream(Encoding.ASCII.GetBytes("0123456789")),
                "portal.example.com", 443, null, new HttpClient(new PartRecorder(parts)), CancellationToken.None);

            Assert.Equal(new[] { "bytes 0-3/10 0123", "bytes 4-7/10 4567", "bytes 8-9/10 89" }, parts);
        }

        /// <summary>
        /// Records each part's Content-Range header and body and answers 200 without any network
        /// I/O.
        /// </summary>
        private sealed class PartRecorder : HttpMessageHandler
        {
            private readonly List<string> _Parts;

            public PartRecorder(List<string> parts) => _Parts = parts;

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                _Parts.Add(request.Content.Headers.GetValues("Content-Range").Single() + " " + await request.Content.ReadAsStringAsync(cancellationToken));
                return new HttpResponseMessage(HttpStatusCode.OK);
            }
        }
    }
}
