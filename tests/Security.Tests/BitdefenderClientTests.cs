/*
 * Tests the scanning-service client against a LoopbackHttpServer that answers each request with a
 * fixed status and body and keeps the last request and body for checks. The tests cover email
 * scans, stream and path file scans, and error replies. They check both the parsed verdicts and
 * what went over the wire: the method, the path, the body, and the JSON scan parameters sent in a
 * request header.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using EvdaDor.Bitdender.Client;
using Security.Tests.Helpers;
using Xunit;

namespace Security.Tests
{
    public class BitdefenderClientTests
    {
        /// <summary>
        /// One HttpClient serves every test; the client gets it through a factory rather than
        /// owning it.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        private static readonly BitdefenderClient Client = new BitdefenderClient(() => Http);

        private static BitdefenderOptions Options(LoopbackHttpServer server) => new BitdefenderOptions
        {
            ServerAddress = server.BaseAddress,
            MaxArchiveDepthLevel = 4,
            MaxArchiveSize = 1000
        };

        /// <summary>
        /// Scan parameters travel as JSON in a request header, not in the body.
        /// </summary>
        private static JsonElement ScanParams(LoopbackHttpServer server) =>
            JsonDocument.Parse(server.LastRequest.Headers["X-Bitdefender-ScanParams"]).RootElement;

        [Fact]
        public async Task ScanEmailSendsParamsAndMessageAndReadsSpamVerdict()
        {
            // The threat list mixes case and has an unknown entry "x"; the expected categories are
            // Spam and Phishing only.
            var reply = "{\"antispam\":{\"threats\":[\"spam\",\"PHISHING\",\"x\"],\"threatLevel\":80,\"extractedURLs\":[\"http://evil.example/x\"],\"headers\":[\"X-BD: yes\"]}}";
            using var server = new LoopbackHttpServer((r, b) => (200, reply));
            var message = new MemoryStream(Encoding.UTF8.GetBytes("Subject: hi\r\n\r\nbody"));

            var result = await Client.ScanEmailAsync(message, IPAddress.Parse("192.0.2.7"), "a@b.example", false, Options(server), CancellationToken.None);

            Assert.Equal((BitdefenderSpamCategories.Spam | BitdefenderSpamCategories.Phishing, 80), (result.SpamVerdict.Categories, result.SpamVerdict.ThreatLevel));
            Assert.Equal(new Uri("http://evil.example/x"), Assert.Single(result.Urls));
            Assert.Equal(new[] { "X-BD: yes" }, result.Headers);
            // The message is posted unchanged as the body to the remote-scan path.
            Assert.Equal(("POST", "/api/scan/remote", "Subject: hi\r\n\r\nbody"), (server.LastRequest.HttpMethod, server.LastRequest.Url.AbsolutePath, server.LastBody));
            var scanParams = ScanParams(server);
            // An email scan adds "emails" and "antispam-always" to the "archives" parameter that
            // every scan sends.
            Assert.Equal(new[] { "archives", "emails", "antispam-always" }, scanParams.GetProperty("params").EnumerateArray().Select(e => e.GetString()));
            Assert.Equal((4, 1000, 1000), (scanParams.GetProperty("maxArchiveDepthLevel").GetInt32(), scanParams.GetProperty("maxArchiveExtractSize").GetInt32(), scanParams.GetProperty("maxArchiveFileSize").GetInt32()));
            Assert.Equal(("192.0.2.7", "a@b.example"), (scanParams.GetProperty("antispamSourceIP").GetString(), scanParams.GetProperty("antispamMailFrom").GetString()));
        }

        [Fact]
        public async Task ScanFileStreamGivesInfectedOrClean()
        {
            var reply = "{\"antimalware\":{\"result\":\"infected\",\"threatName\":\"Test.Virus\"}}";
            // The handler captures the variable reply, so the new value assigned below changes the
            // second response.
            using var server = new LoopbackHttpServer((r, b) => (200, reply));

            var verdict = await Client.ScanFileAsync(new MemoryStream(new byte[] { 1, 2 }), Options(server), CancellationToken.None);
            Assert.Equal((AntimalwareResult.Infected, "Test.Virus"), (verdict.Result, verdict.ThreatName));
            var scanParams = ScanParams(server);
            Assert.Equal("archives", Assert.Single(scanParams.GetProperty("params").EnumerateArray()).GetString());
            // A file scan leaves out the antispam fields entirely.
            Assert.False(scanParams.TryGetProperty("antispamSourceIP", out _));

            reply = "{\"antimalware\":{\"result\":\"clean\"}}";
            verdict = await Client.ScanFileAsync(new MemoryStream(new byte[] { 1 }), Options(server), CancellationToken.None);
            Assert.Equal(AntimalwareResult.Clean, verdict.Result);
        }

        [Fact]
        public async Task ScanFileByPathPostsFileToLocalScan()
        {
            using var server = new LoopbackHttpServer((r, b) => (200, "{\"antimalware\":{\"result\":\"infected\"}}"));

            // The path overload sends only the path, as a JSON "file" property, to the local-scan
            // endpoint; no file content is sent.
            var verdict = await Client.ScanFileAsync("/srv/mail/a.eml", Options(server), CancellationToken.None);

            Assert.Equal(AntimalwareResult.Infected, verdict.Result);
            Assert.Equal("/api/scan/local", server.LastRequest.Url.AbsolutePath);
            Assert.Equal("/srv/mail/a.eml", JsonDocument.Parse(server.LastBody).RootElement.GetProperty("file").GetString());
        }

        [Fact]
        public async Task ServerErrorsThrow()
        {
            // A 200 response whose JSON says "error" still throws, carrying the error code and
            // message from the JSON.
            using var server = new LoopbackHttpServer((r, b) => (200, "{\"status\":\"error\",\"errorCode\":7,\"errorMsg\":\"file not found\"}"));
            var error = await Assert.ThrowsAsync<BitdefenderServerException>(() => Client.ScanFileAsync("/none", Options(server), CancellationToken.None));
            Assert.Equal((7, "file not found"), (error.ErrorCode, error.Message));

            // A non-success HTTP status comes out as HttpRequestException, not the server
            // exception type.
            using var failing = new LoopbackHttpServer((r, b) => (500, ""));
            await Assert.ThrowsAsync<HttpRequestException>(() => Client.ScanFileAsync(new MemoryStream(new byte[] { 1 }), Options(failing), CancellationToken.None));
        }
    }
}
