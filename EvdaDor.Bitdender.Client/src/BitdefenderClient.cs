/*
 * Sends content to a scan server over HTTP and turns its JSON replies into spam or malware
 * verdicts. Email and stream scans post raw bytes to api/scan/remote, with their scan settings
 * serialized into a request header by a shared helper. The path scan instead posts its settings,
 * including the file path, as a JSON body to api/scan/local. Every request takes an HttpClient
 * from the injected factory, requires a success status, and raises BitdefenderServerException when
 * the reply carries a Status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace EvdaDor.Bitdender.Client
{
    public class BitdefenderClient : IBitdefenderClient
    {
        /// <summary>
        /// Called once per request; the returned client is never disposed here, so its lifetime
        /// belongs to the factory's owner.
        /// </summary>
        private readonly Func<HttpClient> _httpClientFactory;

        /// <summary>
        /// Public mutable arrays: changing an element alters the flags sent by every later scan.
        /// </summary>
        public static readonly string[] DefaultAntiSpamScanParameters = new string[]
        {
            "archives",
            "emails",
            "antispam-always"
        };

        public static readonly string[] DefaultMalwareScanParameters = new string[]
        {
            "archives"
        };

        public BitdefenderClient(Func<HttpClient> httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// Builds antispam settings from the options and SMTP connection context, then folds the
        /// reply's threat names into one flags value.
        /// </summary>
        public async Task<BitdefenderScanResult> ScanEmailAsync(Stream content, IPAddress sourceIP, string mailFrom, bool connectionIsAuthenticated, BitdefenderOptions options, CancellationToken cancellationToken)
        {
            // A null IP or sender becomes an empty string, and authentication is sent as 1 or 0.
            var scanParams = new ScanParameters
            {
                Params = DefaultAntiSpamScanParameters,
                MaxArchiveDepthLevel = options.MaxArchiveDepthLevel,
                MaxExtractRatio = options.MaxExtractRatio,
                MaxExtractRatioMinSize = options.MaxExtractRatioMinSize,
                MaxArchiveFileCount = options.MaxArchiveFileCount,
                MaxArchiveExtractSize = options.MaxArchiveSize,
                MaxArchiveFileSize = options.MaxArchiveSize,
                AntispamSourceIP = sourceIP?.ToString() ?? string.Empty,
                AntispamMailFrom = mailFrom ?? string.Empty,
                AntispamConnAuth = connectionIsAuthenticated ? 1 : 0,
                AntispamExtractURLs = 1,
                SandboxNestedAutosubmitLimit = 3
            };

            var result = await ExecuteRequestAsync(content, scanParams, options.ServerAddress, cancellationToken);

            // Each threat name is parsed case-insensitively and OR-ed into the total; unparsable
            // names add None, and a missing section yields the enum's default value.
            var category = (result.Antispam?.Threats?.Aggregate(
                BitdefenderSpamCategories.None,
                (current, value) => current | (Enum.TryParse<BitdefenderSpamCategories>(value, true, out var parsed) ? parsed : BitdefenderSpamCategories.None))).GetValueOrDefault();

            // Relative or malformed URLs are dropped and a missing list becomes empty; the LINQ
            // query is deferred, so it is re-run on each enumeration.
            var urls = result.Antispam?.ExtractedURLs?.Select(e => Uri.TryCreate(e, UriKind.Absolute, out var uri) ? uri : null)?.Where(u => u != null) ?? Array.Empty<Uri>();

            // A missing antispam section gives threat level 0 and null headers.
            return new BitdefenderScanResult(urls, new BitdefenderSpamVerdict(category, result.Antispam?.ThreatLevel ?? 0), result.Antispam?.Headers, result);
        }

        private async Task<BitdefenderResponse> ExecuteRequestAsync(Stream content, ScanParameters scanParams, Uri serverAddress, CancellationToken cancellationToken)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, $"{serverAddress ?? BitdefenderOptions.DefaultServerAddress}api/scan/remote");
            // Settings go in a header because the body carries the raw content.
            request.Headers.Add("X-Bitdefender-ScanParams", JsonSerializer.Serialize(scanParams, BitdefenderJsonContext.Default.ScanParameters));
            request.Headers.Connection.Add("keep-alive");

            request.Content = new StreamContent(content)
            {
                Headers = { ContentType = new MediaTypeHeaderValue("application/octet-stream") }
            };

            var client = _httpClientFactory();

            // Returns once headers arrive; the body is streamed into the JSON reader, and the
            // response is disposed after parsing.
            using var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);

            // A non-success status throws HttpRequestException before any JSON is read.
            var result = await response.EnsureSuccessStatusCode().Content.ReadFromJsonAsync(BitdefenderJsonContext.Default.BitdefenderResponse, cancellationToken);
            // Any non-null Status counts as a server-side error, whatever its value.
            return result.Status is not null ? throw new BitdefenderServerException(result.ErrorCode, result.ErrorMsg) : result;
        }

        /// <summary>
        /// Malware-only scan of uploaded bytes; antispam fields are null rather than empty strings.
        /// </summary>
        public async Task<BitdefenderMalwareVerdict> ScanFileAsync(Stream content, BitdefenderOptions options, CancellationToken cancellationToken)
        {
            var scanParams = new ScanParameters
            {
                Params = DefaultMalwareScanParameters,
                MaxArchiveDepthLevel = options.MaxArchiveDepthLevel,
                MaxExtractRatio = options.MaxExtractRatio,
                MaxExtractRatioMinSize = options.MaxExtractRatioMinSize,
                MaxArchiveFileCount = options.MaxArchiveFileCount,
                MaxArchiveExtractSize = options.MaxArchiveSize,
                MaxArchiveFileSize = options.MaxArchiveSize,
                SandboxNestedAutosubmitLimit = 3,
                AntispamSourceIP = null,
                AntispamMailFrom = null
            };

            var result = await ExecuteRequestAsync(content, scanParams, options.ServerAddress, cancellationToken);

            return new BitdefenderMalwareVerdict(result);
        }

        /// <summary>
        /// Uploads no content: the server opens the file at the given path itself, so the path must
        /// be readable from the server's side.
        /// </summary>
        public async Task<BitdefenderMalwareVerdict> ScanFileAsync(string path, BitdefenderOptions options, CancellationToken cancellationToken)
        {
            var scanParams = new ScanParameters
            {
                Params = DefaultMalwareScanParameters,
                MaxArchiveDepthLevel = options.MaxArchiveDepthLevel,
                MaxExtractRatio = options.MaxExtractRatio,
                MaxExtractRatioMinSize = options.MaxExtractRatioMinSize,
                MaxArchiveFileCount = options.MaxArchiveFileCount,
                MaxArchiveExtractSize = options.MaxArchiveSize,
                MaxArchiveFileSize = options.MaxArchiveSize,
                SandboxNestedAutosubmitLimit = 3,
                AntispamSourceIP = null,
                AntispamMailFrom = null,
                File = path
            };

            // Here the settings travel as the JSON body, since there is no file content to send.
            var request = new HttpRequestMessage(HttpMethod.Post, $"{options.ServerAddress ?? BitdefenderOptions.DefaultServerAddress}api/scan/local")
            {
                Headers = { Connection = { "keep-alive" } },
                Content = new StringContent(JsonSerializer.Serialize(scanParams, BitdefenderJsonContext.Default.ScanParameters))
                {
                    Headers = { ContentType = new MediaTypeHeaderValue("application/json") }
                }
            };

            var client = _httpClientFactory();
            using var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);

            var result = await response.EnsureSuccessStatusCode().Content.ReadFromJsonAsync(BitdefenderJsonContext.Default.BitdefenderResponse, cancellationToken);
            return result.Status is not null ? throw new BitdefenderServerException(result.ErrorCode, result.ErrorMsg) : new BitdefenderMalwareVerdict(result);
        }
    }
}
