/*
 * Drives CyrenSandboxConnector against LoopbackHttpServer through a subclass whose GetSandboxUrl
 * points at the local server. It checks how replies map to results: a known verdict, a pending
 * analysis, a clean shortcut for empty files, and a permanent upload error on HTTP 413.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Brarebex.EvdaDor.Cyren.Sandbox;
using Brarebex.EvdaDor.CyrenSandbox;
using Brarebex.EvdaDor.CyrenSandbox.CheckResult;
using Brarebex.EvdaDor.CyrenSandbox.Exception;
using Microsoft.Extensions.Logging.Abstractions;
using Security.Tests.Helpers;
using Xunit;

namespace Security.Tests
{
    public class CyrenSandboxTests
    {
        /// <summary>The connector's own seam: the sandbox URL points at the loopback stand-in.</summary>
        private sealed class LoopbackConnector : CyrenSandboxConnector
        {
            private readonly Uri _Base;
            public LoopbackConnector(Uri baseAddress) : base("sandbox.test", "key", NullLogger.Instance) => _Base = baseAddress;
            /// <summary>
            /// The lookup URL is "v1-1/" plus the uppercase hex hash, resolved against the loopback
            /// base in place of the sandbox host.
            /// </summary>
            protected override Uri GetSandboxUrl(byte[] hash) => new Uri(_Base, "v1-1/" + Convert.ToHexString(hash));
        }

        /// <summary>
        /// SHA-256 of the single byte 1, a non-empty input, so lookups go to the server.
        /// </summary>
        private static readonly byte[] Hash = SHA256.HashData(new byte[] { 1 });

        [Fact]
        public async Task AnalyzeGivesKnownInfectedOrProcessing()
        {
            var reply = "{\"http_status_code\":200,\"response_code\":1,\"content\":{\"category\":\"Malware\",\"detection\":\"X\"}}";
            // The handler lambda captures the reply variable, so reassigning it later changes what
            // the server sends for the second request.
            using var server = new LoopbackHttpServer((r, b) => (200, reply));
            var connector = new LoopbackConnector(server.BaseAddress);

            var known = Assert.IsType<CyrenSandboxCheckResultKnown>(await connector.AnalyzeAsync(Hash, CancellationToken.None));
            Assert.Equal((CyrenSandboxCheckStatus.Infected, CyrenSandboxThreatCategory.Malware, "X"), (known.Status, known.ThreatCategory.Value, known.ThreatName));
            // The key passed to the base constructor is sent in the X-TOKEN-KEY header.
            Assert.Equal("key", server.LastRequest.Headers["X-TOKEN-KEY"]);

            // response_code 1 without a content object is expected to give a Processing result.
            reply = "{\"http_status_code\":200,\"response_code\":1}";
            Assert.IsType<CyrenSandboxCheckResultProcessing>(await connector.AnalyzeAsync(Hash, CancellationToken.None));
        }

        [Fact]
        public async Task EmptyFileIsCleanWithoutRequest()
        {
            var connector = new LoopbackConnector(new Uri("http://127.0.0.1:1/"));
            // The hash of empty input is reported clean. No server is set up on port 1, so the
            // result does not come from a reply.
            var result = await connector.AnalyzeAsync(SHA256.HashData(Array.Empty<byte>()), CancellationToken.None);
            Assert.Equal(CyrenSandboxCheckStatus.Clean, Assert.IsType<CyrenSandboxCheckResultKnown>(result).Status);
        }

        [Fact]
        public async Task UploadTooLargeIsPermanentError()
        {
            using var server = new LoopbackHttpServer((r, b) => (413, ""));
            var connector = new LoopbackConnector(server.BaseAddress);

            var error = await Assert.ThrowsAsync<CyrenSandboxFileUploadException>(() =>
                connector.UploadFileAsync(new Uri(server.BaseAddress, "upload"), new MemoryStream(new byte[] { 1 }), Hash, CancellationToken.None));
            Assert.Equal(CyrenSandboxStatusCode.RequestEntityTooLarge, error.StatusCode);
            Assert.True(error.IsPermanentError);
        }
    }
}
