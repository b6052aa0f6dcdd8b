/*
 * Wraps a sandbox web service that looks up files by hash and accepts uploads of files it does not
 * yet know. AnalyzeAsync builds a GET URL from the hex form of the hash, sends it with the API key
 * header and turns the JSON reply into a known, processing, timeout or unknown result. An unknown
 * result may carry an upload URL, which a caller then passes to UploadFileAsync; that method PUTs
 * the stream and turns status codes into upload exceptions that say whether a retry can help. Both
 * paths share one HttpClient, the host name and the key set in the constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

using Brarebex.EvdaDor.CyrenSandbox;
using Brarebex.EvdaDor.CyrenSandbox.CheckResult;
using Brarebex.EvdaDor.CyrenSandbox.Exception;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Brarebex.EvdaDor.Cyren.Sandbox;

/// <summary>
/// Implementation of <see cref="ICyrenSandboxConnector"/>.
/// </summary>
public class CyrenSandboxConnector : ICyrenSandboxConnector
{
    private const string ApiKeyHeaderName = "X-TOKEN-KEY";
    /// <summary>
    /// Format string: the host name fills {0} and the uppercase hex of the hash fills {1}, as
    /// GetSandboxUrl does.
    /// </summary>
    private const string SandboxUrl = "https://{0}/v1-1/{1}";

    private readonly string _HostName;
    private readonly string _ApiKey;
    private readonly ILogger _Logger;

    /// <summary>
    /// A 32-byte table that AnalyzeAsync compares with the input hash byte by byte; a match is
    /// answered locally and no request is sent.
    /// </summary>
    private static readonly byte[] EmptyFileHash = {
        0xE3, 0xB0, 0xC4, 0x42, 0x98, 0xFC, 0x1C, 0x14, 0x9A, 0xFB, 0xF4, 0xC8, 0x99, 0x6F, 0xB9, 0x24,
        0x27, 0xAE, 0x41, 0xE4, 0x64, 0x9B, 0x93, 0x4C, 0xA4, 0x95, 0x99, 0x1B, 0x78, 0x52, 0xB8, 0x55
    };

    /// <summary>
    /// The <see cref="HttpClient"/> used to connect to the sandbox.
    /// </summary>
    protected virtual HttpClient HttpClient { get; } = new HttpClient();

    /// <summary>
    /// Initializes a new instance of the <see cref="CyrenSandboxConnector"/> class.
    /// </summary>
    /// <param name="hostName">The host name of the sandbox service.</param>
    /// <param name="apiKey">The Cyren API key to use with this connection.</param>
    /// <param name="logger">The logger that receives log events.</param>
    public CyrenSandboxConnector(string hostName, string apiKey, ILogger logger)
    {
        // Only null and "" are rejected; a whitespace host name or key passes and fails later,
        // when the URI is built or the request is sent.
        if (string.IsNullOrEmpty(hostName)) throw new ArgumentException(@"Value cannot be null or empty.", nameof(hostName));
        if (string.IsNullOrEmpty(apiKey)) throw new ArgumentException(@"Value cannot be null or empty.", nameof(apiKey));

        _HostName = hostName;
        _ApiKey = apiKey;
        _Logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <inheritdoc />
    public async Task<CyrenSandboxCheckResult> AnalyzeAsync(byte[] hash, CancellationToken cancellationToken)
    {
        if (hash == null)
            throw new ArgumentNullException(nameof(hash));

        // The scope ends when the method returns, so every debug line of this lookup falls inside
        // it.
        using var _ = _Logger.BeginScope("Send hash to sandbox");

        if (hash.SequenceEqual(EmptyFileHash))
        {
            // The API rejects this specific SHA256 hash, so it is not sent.
            _Logger.LogDebug("The current file is the empty file. No threat is coming from this one.");
            // Passes no category or name, since the Known constructor throws for a Clean status
            // that has either.
            return new CyrenSandboxCheckResultKnown(hash, CyrenSandboxCheckStatus.Clean);
        }

        string hashString = hash.ToHexString();
        _Logger.LogDebug("File hash is {0}", hashString);

        // GetSandboxUrl is virtual, so a derived class can send lookups to another address without
        // changing this method.
        using var request = new HttpRequestMessage(HttpMethod.Get, GetSandboxUrl(hash));

        // add API key to header of request
        request.Headers.Add(ApiKeyHeaderName, _ApiKey);

        _Logger.LogDebug("Sending GET request to {0}", request.RequestUri);

        using var response = await HttpClient.SendAsync(request, cancellationToken);
        _Logger.LogDebug("Received response. HTTP status code {0} ({1})", (int)response.StatusCode, response.ReasonPhrase);

        string responseText = await response.Content.ReadAsStringAsync();
        _Logger.LogDebug("Response value: {0}", responseText);

        // The body is read and logged before this check, so an error reply still leaves its text
        // in the log before HttpRequestException is thrown.
        response.EnsureSuccessStatusCode();

        // Any 2xx reply reaches here; a body with no usable result ends in
        // CyrenSandboxCheckKnownFileException.
        return ProcessCheckKnownFileResponse(responseText, hash);
    }

    /// <inheritdoc />
    public Task UploadFileAsync(Uri uploadUrl, Stream content, byte[] hash, CancellationToken cancellationToken)
    {
        if (uploadUrl == null)
            throw new ArgumentNullException(nameof(uploadUrl));
        if (content == null)
            throw new ArgumentNullException(nameof(content));

        // The hash is only logged here, but a null hash still throws ArgumentNullException from
        // ToHexString.
        string hashString = hash.ToHexString();
        using var _ = _Logger.BeginScope("Uploading file to sandbox");
        _Logger.LogDebug("File hash is {0}", hashString);

        // The checks above run before the task is made, so bad arguments throw from the call
        // itself and not from the returned task.
        return UploadFileInternalAsync(uploadUrl, content, cancellationToken);
    }

    private async Task UploadFileInternalAsync(Uri uploadUrl, Stream content, CancellationToken cancellationToken)
    {
        var request = new HttpRequestMessage(HttpMethod.Put, uploadUrl);
        _Logger.LogDebug("Uploading file to {0}", uploadUrl);

        // add API key to header of request
        request.Headers.Add(ApiKeyHeaderName, _ApiKey);

        // add content as request body
        request.Content = new StreamContent(content);

        using var response = await HttpClient.SendAsync(request, cancellationToken);
        _Logger.LogDebug("Received response. HTTP status code {0} ({1})", response.StatusCode, response.ReasonPhrase);

        // Status codes 413, 400 and 405 are checked before the body is read, and each one gives a
        // permanent error, so callers do not retry them.
        if (response.StatusCode == HttpStatusCode.RequestEntityTooLarge)
        {
            throw new CyrenSandboxFileUploadException(CyrenSandboxStatusCode.RequestEntityTooLarge, isPermanent: true, response.ReasonPhrase);
        }

        if (response.StatusCode == HttpStatusCode.BadRequest)
        {
            // Missing content in PUT request
            throw new CyrenSandboxFileUploadException(CyrenSandboxStatusCode.None, isPermanent: true, "Error in the hash query due to missing parameters.");
        }

        if (response.StatusCode == HttpStatusCode.MethodNotAllowed)
        {
            throw new CyrenSandboxFileUploadException(CyrenSandboxStatusCode.None, isPermanent: true, "You don't have the required license for uploading files.");
        }

        string responseText = await response.Content.ReadAsStringAsync();
        _Logger.LogDebug("Response value: {0}", responseText);

        // A body that does not deserialize is not an error here; the method then ends as a
        // successful upload.
        if (TryDeserialize(responseText, out CyrenSandboxJsonResponse jsonResponse))
        {
            _Logger.LogDebug(
                "Cyren HTTP status code: {0}, Cyren response code: {1}, Cyren message: {2}",
                jsonResponse.HttpStatusCode,
                jsonResponse.ResponseCode,
                jsonResponse.Message);

            // Success codes are 200, 202 and 429 combined with response code 1.
            if (jsonResponse.HttpStatusCode is not (200 or 202 or 429) || jsonResponse.ResponseCode != 1)
            {
                // Example: http_status_code 500 gives a temporary SystemError that may be retried,
                // while 200 with response_code 2 gives a permanent ApplicationError; 429 with
                // response_code 1 counts as success.
                if (jsonResponse.HttpStatusCode == 500)
                {
                    throw new CyrenSandboxFileUploadException(CyrenSandboxStatusCode.SystemError, isPermanent: false, jsonResponse.Message);
                }

                // Generic error in application logic of the Cyren API.
                // Server did not accept file. No retry needed.
                throw new CyrenSandboxFileUploadException(CyrenSandboxStatusCode.ApplicationError, isPermanent: true, jsonResponse.Message);
            }
        }
    }

    /// <summary>
    /// Uses default serializer settings, so the attributes on the response classes decide the
    /// mapping; parse errors go to the caller.
    /// </summary>
    private static T Deserialize<T>(string responseText)
    {
        var serializer = JsonSerializer.Create();
        using var stringReader = new StringReader(responseText);
        using var jsonReader = new JsonTextReader(stringReader);

        return serializer.Deserialize<T>(jsonReader);
    }

    /// <summary>
    /// Any exception from parsing becomes false with a default value, so the caller cannot tell one
    /// parse error from another.
    /// </summary>
    private static bool TryDeserialize<T>(string responseText, out T deserialized)
    {
        try
        {
            deserialized = Deserialize<T>(responseText);
            return true;
        }
        catch (System.Exception)
        {
            deserialized = default;
            return false;
        }
    }

    private CyrenSandboxCheckResult ProcessCheckKnownFileResponse(string responseText, byte[] hash)
    {
        if (hash == null)
            throw new ArgumentNullException(nameof(hash));

        // A parse error is not caught here and leaves AnalyzeAsync as a JSON exception.
        var response = Deserialize<CyrenSandboxJsonResponse>(responseText);

        // 200 - ok, result known
        // 404 - unknown, ok
        var checkResult = ConvertToCheckResult(response, hash);
        if (checkResult != null)
        {
            return checkResult;
        }

        throw new CyrenSandboxCheckKnownFileException($"Server response [{responseText}] could not be processed.", responseText);
    }

    /// <summary>
    /// Returns null when no branch fits, for example content present but no threat data and not 200
    /// with response_code 1; the caller turns that null into an exception.
    /// </summary>
    private CyrenSandboxCheckResult ConvertToCheckResult(CyrenSandboxJsonResponse response, byte[] hash)
    {
        var content = response.Content;

        // Server response with HTTP status code 200 but payload without "content" property -> not finished processing yet
        if (content is null)
        {
            // With no content, 200 with response_code 1 means the analysis is still running; any
            // other pair, such as 500 with 112, gives a Timeout result holding the server message.
            if (response.HttpStatusCode == 200 && response.ResponseCode == 1)
            {
                _Logger.LogDebug("File has already been uploaded to the sandbox but has not finished processing yet.");
                return new CyrenSandboxCheckResultProcessing(hash, statusCode: CyrenSandboxStatusCode.FileIsBeingProcessed);
            }
            else
            {
                return new CyrenSandboxCheckResultTimeout(hash, response.Message);
            }
        }

        if (content.ThreatCategory is not null || !string.IsNullOrEmpty(content.ThreatName))
        {
            // Only None and ConfirmedClean count as clean. A detection name with no category gives
            // a null category, which equals neither, so that reply counts as Infected.
            var checkStatus = content.ThreatCategory == CyrenSandboxThreatCategory.None
                              || content.ThreatCategory == CyrenSandboxThreatCategory.ConfirmedClean
                ? CyrenSandboxCheckStatus.Clean
                : CyrenSandboxCheckStatus.Infected;

            // Category and name are passed only when infected, because the Known constructor
            // rejects either one for Clean.
            return new CyrenSandboxCheckResultKnown(
                hash,
                checkStatus,
                threatCategory: checkStatus == CyrenSandboxCheckStatus.Infected ? content.ThreatCategory : (CyrenSandboxThreatCategory?)null,
                threatName: checkStatus == CyrenSandboxCheckStatus.Infected ? content.ThreatName : null);
        }

        if (response.HttpStatusCode == 200 && response.ResponseCode == 1)
        {
            // A missing urls object or upload_sample gives a null URL, so IsUploadAvailable on the
            // result is false.
            var uploadUrl = content.Urls?.UploadSample != null ? new Uri(content.Urls.UploadSample) : null;
            return new CyrenSandboxCheckResultUnknown(uploadUrl, hash);
        }

        return null;
    }

    /// <summary>
    /// Gets a sandbox URL that can be used to connect a hash to the cloud service instance of the Cyren sandbox.
    /// </summary>
    /// <param name="hash">The hash to get a URL for.</param>
    /// <returns>A URL for the specified hash.</returns>
    protected virtual Uri GetSandboxUrl(byte[] hash)
        => new Uri(string.Format(SandboxUrl, _HostName, hash.ToHexString()), UriKind.Absolute);
}

/// <summary>
/// Top-level reply; a missing number field stays 0, which fails every 200 and response_code 1 test
/// above.
/// </summary>
internal class CyrenSandboxJsonResponse
{
    [JsonProperty("http_status_code")]
    public int HttpStatusCode { get; set; }

    [JsonProperty("response_code")]
    public int ResponseCode { get; set; }

    [JsonProperty("message")]
    public string Message { get; set; }

    [JsonProperty("content")]
    public CyrenSandboxContentJsonResponse Content { get; set; }
}

/// <summary>
/// Category is nullable, so a reply without "category" keeps null, which ConvertToCheckResult
/// checks before it chooses a verdict.
/// </summary>
internal class CyrenSandboxContentJsonResponse
{
    /// <summary>
    /// StringEnumConverter reads enum names and EnumMember values, so the text "Confirmed clean"
    /// maps to ConfirmedClean.
    /// </summary>
    [JsonProperty("category")]
    [JsonConverter(typeof(StringEnumConverter))]
    public CyrenSandboxThreatCategory? ThreatCategory { get; set; }

    [JsonProperty("detection")]
    public string ThreatName { get; set; }

    [JsonProperty("urls")]
    public CyrenSandboxUrlsJsonResponse Urls { get; set; }
}

/// <summary>
/// Links in the reply content; of these, only upload_sample is read in this file.
/// </summary>
internal class CyrenSandboxUrlsJsonResponse
{
    [JsonProperty("upload_sample")]
    public string UploadSample { get; set; }

    [JsonProperty("pcap")]
    public string Pcap { get; set; }
    
    [JsonProperty("dropped_files")]
    public string DroppedFiles { get; set; }

    [JsonProperty("sandbox_report")]
    public string SandboxReport { get; set; }

    [JsonProperty("screenshots")]
    public string Screenshots { get; set; }
}
