using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.Net;
using Brarebex.EvdaDor.Properties;
using Brarebex.EvdaDor.Serialization;
using Brarebex.EvdaDor.ServiceConfiguration;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.WebPortal
{
	/// <summary>
	/// Provides a way to upload a file to the Web Portal API.
	/// </summary>
	public abstract class WebPortalFileUploadServiceBase : IFileUploadService
	{
		/// <summary>
		/// Gets the Web Portal URL.
		/// </summary>
		/// <param name="tenantId">The tenant ID.</param>
		/// <returns>The Web Portal URL of the given tenant.</returns>
		protected abstract Uri GetWebPortalUploadUrl(int tenantId);

		/// <summary>
		/// Gets the shared secret.
		/// </summary>
		/// <value>
		/// The shared secret.
		/// </value>
		protected abstract string SharedSecret { get; }

		/// <summary>
		/// Gets and sets the accepted langauge.
		/// </summary>
		/// <value>
		/// The accepted langauge.
		/// </value>
		public CultureInfo AcceptedLanguage { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="WebPortalFileUploadServiceBase"/> class.
		/// </summary>
		protected WebPortalFileUploadServiceBase()
		{
			AcceptedLanguage = CultureInfo.CurrentUICulture;
		}

		/// <summary>
		/// Uploads the file to the Web Portal.
		/// </summary>
		/// <param name="input">The input.</param>
		/// <param name="filename">The filename.</param>
		/// <param name="tenantId">The tenant identifier.</param>
		/// <param name="sender">The sender.</param>
		/// <param name="quarantineFile">if set to <c>true</c> [quarantine file].</param>
		/// <param name="sendAdministrativeNotification">if set to <c>true</c> [send administrative notification].</param>
		/// <param name="autoApprovalThreshold">The auto approval threshold.</param>
		/// <param name="disableContentFiltering">if set to <c>true</c> disable content filtering.</param>
		/// <param name="isAttachmentPasswordRequired">if set to <c>true</c> [is attachment password required].</param>
		/// <param name="approvalWorkflow">The approval workflow mode.</param>
		/// <param name="progressNotification">The progress notification.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <param name="affectedDomain">The name of the local domain the file belongs to. Can be referred to in the filename generation to facilitate identification by users.</param>
		public virtual async Task<Uri> UploadFileAsync(Stream input, string filename, int tenantId, EmailAddress sender, bool quarantineFile,
			bool sendAdministrativeNotification, TimeSpan? autoApprovalThreshold, bool disableContentFiltering, bool isAttachmentPasswordRequired, ApprovalWorkflowMode? approvalWorkflow,
			Action<long, long> progressNotification, CancellationToken cancellationToken, string affectedDomain)
		{
			if (input == null)
				throw new ArgumentNullException(nameof(input));

			if (filename.IsNullOrEmpty())
				throw new ArgumentNullException(nameof(filename));

			if (sender == null)
				throw new ArgumentNullException(nameof(sender));

			var uploadUrl = GetWebPortalUploadUrl(tenantId);
			// A null slot means the chunked endpoint is unavailable or failed; every failure in
			// GetNewFileSlotAsync returns null, so any error there routes the upload to the legacy
			// form-based path.
			var slotInformation = await GetNewFileSlotAsync(filename, input.Length, uploadUrl.Host, uploadUrl.Port, _HttpClient, cancellationToken);

			// If the a slot could be acquired with the latest endpoint version, try to upload the file
			// Otherwise, post the file the legacy endpoint.
			if (slotInformation != null)
			{
				// Pre-signed URLs select encrypted cloud storage, with one URL per part; without
				// them the parts go to the portal's own upload endpoint.
				if (slotInformation.PreSignedUrls != null)
				{
					await MultiPartHtmlUploadToS3Bucket(slotInformation, input, progressNotification, _HttpClient, uploadUrl.Host, uploadUrl.Port, cancellationToken);
				}
				else
				{
					await UploadToOnPremisesWebPortal(slotInformation, input, uploadUrl.Host, uploadUrl.Port, progressNotification, _HttpClient, cancellationToken);
				}
				// Completion runs only after every part succeeded; on failure both upload helpers
				// cancel the slot and throw before this point.
				var completeRequestResult = await CompleteFileUploadAsync(slotInformation.FileId, uploadUrl.Host, uploadUrl.Port, _HttpClient, cancellationToken);

				// The download URL is expected as a relative path with a query, e.g. "/d/abc?k=1"
				// gives path "d/abc" and query "k=1"; without a '?' results has one element and
				// indexing results[1] throws.
				string[] results = completeRequestResult.DownloadUrl.TrimStart('/').Split('?');
				var uriBuilder = new UriBuilder
				{
					Scheme = "https",
					Host = uploadUrl.Host,
					Path = results[0],
					Query = results[1]
				};
				// Port 443 is left implicit so the link carries no ":443"; any other port, such as
				// 8443, is written into the link.
				if (uploadUrl.Port != 443)
					uriBuilder.Port = uploadUrl.Port;

				return uriBuilder.Uri;
			}

			// The legacy path starts from the stream's current position, so it relies on the slot
			// request having read nothing from input.
			return await UploadToLegacyWebPortal(input, filename, tenantId, sender, quarantineFile, sendAdministrativeNotification, autoApprovalThreshold, disableContentFiltering, isAttachmentPasswordRequired, approvalWorkflow, progressNotification, cancellationToken, affectedDomain);
		}

		/// <summary>
		/// Uploads the file to the on premise web portal server.
		/// </summary>
		/// <param name="slotInformation">The information of the acquired file slot</param>
		/// <param name="fileStream">The file stream.</param>
		/// <param name="host">The host name of the webportal</param>
		/// <param name="port">The port of the webportal</param>
		/// <param name="progressNotification">The progress notification.</param>
		/// <param name="httpClient">The client used to perform http requests</param>
		/// <param name="token">The cancellation token.</param>
		public static async Task UploadToOnPremisesWebPortal(FileSlotInformation slotInformation, Stream fileStream, string host, int port, Action<long, long> progressNotification, HttpClient httpClient, CancellationToken token)
		{
			var uriBuilder = new UriBuilder
			{
				Scheme = "https",
				Host = host,
				Path = $"api/file/upload/{slotInformation.FileId}"
			};
			if (port != 443)
				uriBuilder.Port = port;

			long chunkSize = slotInformation.PartSize;
			// Decimal division keeps the remainder before rounding up, e.g. a 10 MB file with 4 MB
			// parts gives 3 chunks, the last one 2 MB.
			decimal chunks = Math.Ceiling(fileStream.Length / (decimal)chunkSize);

			for (int chunk = 0; chunk < chunks; chunk++)
			{
				// chunk is an int but chunkSize is a long, so the offset is computed in long
				// arithmetic and does not overflow for files over 2 GB.
				var from = chunk * chunkSize;
				// to is inclusive and is clamped to the last byte, so the final chunk is shorter;
				// with 4 MB parts and 10 MB the last range is 8 MB to 10 MB minus one.
				var to = Math.Min(((chunk + 1) * chunkSize) - 1, fileStream.Length - 1);
				var length = to - from + 1;

				var buffer = new byte[length];
				// The stream is placed at the start of the range and read until the chunk is
				// full, matching the ranges sent.
				if (fileStream.CanSeek)
					fileStream.Position = from;
				int read = 0, bytesRead;
				while (read < length && (bytesRead = await fileStream.ReadAsync(buffer, read, (int)length - read, token)) > 0)
					read += bytesRead;

				progressNotification?.Invoke(fileStream.Position, fileStream.Length);

				var content = new ByteArrayContent(buffer);
				// Content-Range uses the inclusive "bytes from-to/total" form, so the server can
				// place each part independently of the others.
				content.Headers.Add("Content-Range", $"bytes {from}-{to}/{fileStream.Length}");

				var response = await httpClient.PutAsync(uriBuilder.Uri, content, token);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					// The slot is released before throwing so the portal does not keep a
					// half-uploaded file.
					await CancelIncompleteFileUploadAsync(slotInformation.FileId, host, port, httpClient, token);

					throw new LargeFileUploadFailedException(LargeFileUploadError.Unknown,
						string.Format(Resources.WebPortalFileUploadServiceBase_UploadToOnPremisesWebPortal_UploadStatusErrorMessage, response.StatusCode), uriBuilder.Uri);
				}
			}
		}

		/// <summary>
		/// Cancels the incomplete file upload.
		/// </summary>
		/// <param name="fileId">The file identifier.</param>
		/// <param name="host">The host name of the webportal.</param>
		/// <param name="port">The port of the webportal.</param>
		/// <param name="httpClient">The client used to perform http requests.</param>
		/// <param name="token">The cancellation token.</param>
		public static async Task<bool> CancelIncompleteFileUploadAsync(string fileId, string host, int port, HttpClient httpClient, CancellationToken token)
		{
			var uriBuilder = new UriBuilder
			{
				Scheme = "https",
				Host = host,
				Path = $"api/file/cancel-upload/{fileId}"
			};
			if (port != 443)
				uriBuilder.Port = port;

			// Cancellation is best effort: it reports success as a bool and never throws, so it
			// can be called from error paths without hiding the original failure.
			try
			{
				var response = await httpClient.PostAsync(uriBuilder.Uri, null, token);

				if (response.StatusCode != HttpStatusCode.OK)
				{
					Trace.WriteLine($"{nameof(CancelIncompleteFileUploadAsync)}: Response status was '{response.StatusCode}' instead of 'OK' on {uriBuilder.Uri}");
					return false;
				}
			}
			catch (HttpRequestException ex) when (ex.InnerException is WebException webEx && webEx.Status == WebExceptionStatus.NameResolutionFailure)
			{
				Trace.WriteLine($"{nameof(CancelIncompleteFileUploadAsync)}: Server not found on {uriBuilder.Uri}");
				return false;
			}
			catch (Exception ex)
			{
				Trace.WriteLine($"{nameof(CancelIncompleteFileUploadAsync)}: An exception occured on {uriBuilder.Uri}: {ex}");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Completes the file upload.
		/// </summary>
		/// <param name="fileId">The file identifier.</param>
		/// <param name="host">The host name of the webportal.</param>
		/// <param name="port">The port of the webportal.</param>
		/// <param name="httpClient">The client used to perform http requests.</param>
		/// <param name="token">The cancellation token.</param>
		public static async Task<CompleteRequestResult> CompleteFileUploadAsync(string fileId, string host, int port, HttpClient httpClient, CancellationToken token)
		{
			var uriBuilder = new UriBuilder
			{
				Scheme = "https",
				Host = host,
				Path = $"api/file/complete-upload/{fileId}"
			};
			if (port != 443)
				uriBuilder.Port = port;

			try
			{
				var response = await httpClient.PostAsync(uriBuilder.Uri, null, token);

				if (response.StatusCode != HttpStatusCode.OK)
				{
					// Throwing here is caught by the general catch below, so the slot is cancelled
					// a second time and the thrown error becomes the generic unknown error.
					await CancelIncompleteFileUploadAsync(fileId, host, port, httpClient, token);

					throw new LargeFileUploadFailedException(LargeFileUploadError.Unknown,
						string.Format(Resources.WebPortalFileUploadServiceBase_CompleteFileUploadAsync_UploadCompletingStatusError, response.StatusCode), uriBuilder.Uri);
				}

				return JsonConvert.DeserializeObject<CompleteRequestResult>(await response.Content.ReadAsStringAsync());
			}
			catch (HttpRequestException ex) when (ex.InnerException is WebException webEx && webEx.Status == WebExceptionStatus.NameResolutionFailure)
			{
				await CancelIncompleteFileUploadAsync(fileId, host, port, httpClient, token);

				throw new LargeFileUploadFailedException(LargeFileUploadError.ServiceUnavailable, 
					Resources.WebPortalFileUploadServiceBase_CompleteFileUploadAsync_ServerNotFoundErrorMessage, uriBuilder.Uri, ex);
			}
			catch (JsonReaderException ex)
			{
				await CancelIncompleteFileUploadAsync(fileId, host, port, httpClient, token);

				throw new LargeFileUploadFailedException(LargeFileUploadError.Unknown, 
					Resources.WebPortalFileUploadServiceBase_CompleteFileUploadAsync_JsonParsingErrorMessage, uriBuilder.Uri, ex);
			}
			catch (Exception ex)
			{
				await CancelIncompleteFileUploadAsync(fileId, host, port, httpClient, token);

				throw new LargeFileUploadFailedException(LargeFileUploadError.Unknown, 
					Resources.WebPortalFileUploadServiceBase_CompleteFileUploadAsync_UnknownErrorMessage, uriBuilder.Uri, ex);
			}
		}

		/// <summary>
		/// Uploads file in multiple chunks with each chunk stored at a pre-signed s3 endpoint
		/// </summary>
		/// <param name="slotInformation">The information of the acquired file slot</param>
		/// <param name="fileStream">The file stream.</param>
		/// <param name="httpClient">The client used to perform http requests</param>
		/// <param name="progressNotification">The progress notification.</param>
		/// <param name="host">The host name of the webportal</param>
		/// <param name="port">The port of the webportal</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns></returns>
		public static async Task MultiPartHtmlUploadToS3Bucket(FileSlotInformation slotInformation, Stream fileStream,
			Action<long, long> progressNotification, HttpClient httpClient, string host, int port, CancellationToken token)
		{
			// Parts are matched to URLs by index, so the server must supply at least as many URLs
			// as there are parts of PartSize bytes.
			var preSignedUrls = slotInformation.PreSignedUrls.ToList();
			string base64Md5Hash;
			using (MD5 md5 = MD5.Create())
			{
				var encryptionKey = Convert.FromBase64String(slotInformation.Base64EncryptionKey);
				// The customer-key headers need the Base64 MD5 of the raw key bytes, not of its
				// Base64 text, so the key is decoded first.
				var computedHash = md5.ComputeHash(encryptionKey);
				base64Md5Hash = Convert.ToBase64String(computedHash);
			}

			int chunk = 0;
			// The loop runs while data remains, so an empty or fully read stream uploads no parts
			// at all.
			while (fileStream.Position < fileStream.Length)
			{
				var buffer = new byte[slotInformation.PartSize];
				// The part is read until it is full, so each part but the last has the part size.
				int bytesRead = 0, read;
				while (bytesRead < buffer.Length && (read = await fileStream.ReadAsync(buffer, bytesRead, buffer.Length - bytesRead, token)) > 0)
					bytesRead += read;

				progressNotification?.Invoke(fileStream.Position, fileStream.Length);

				// Only the bytes actually read are sent, so a short last part is not padded with
				// zeros.
				var content = new StreamContent(new MemoryStream(buffer, 0, bytesRead));
				// Headers and hash required for encryption on AWS.
				content.Headers.Add("x-amz-server-side-encryption-customer-key", slotInformation.Base64EncryptionKey);
				content.Headers.Add("x-amz-server-side-encryption-customer-algorithm", "AES256");
				content.Headers.Add("x-amz-server-side-encryption-customer-key-MD5", base64Md5Hash);

				var response = await httpClient.PutAsync(preSignedUrls[chunk], content, token);
				if (response.StatusCode != HttpStatusCode.OK)
				{
					await CancelIncompleteFileUploadAsync(slotInformation.FileId, host, port, httpClient, token);

					throw new LargeFileUploadFailedException(LargeFileUploadError.Unknown,
						string.Format(Resources.WebPortalFileUploadServiceBase_MultiPartHtmlUploadToS3Bucket_StatusErrorMessage, response.StatusCode));
				}
				chunk++;
			}
		}

		/// <summary>
		/// Redirects are not followed, so a redirect reply is seen as a non-OK status and not
		/// retried elsewhere; the handler is shared by all instances.
		/// </summary>
		private static readonly HttpClientHandler
			_Handler = new HttpClientHandler { AllowAutoRedirect = false };
		private readonly HttpClient _HttpClient = new HttpClient(_Handler);

		/// <summary>
		/// Gets the new file slot
		/// </summary>
		/// <param name="fileName">The name of the upload</param>
		/// <param name="fileSize">The total size of the upload</param>
		/// <param name="host">The host name of the webportal</param>
		/// <param name="port">The port of the webportal</param>
		/// <param name="httpClient">The client used to perform http requests</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The information of the acquired file slot</returns>
		public static async Task<FileSlotInformation> GetNewFileSlotAsync(string fileName, long fileSize, string host, int port, HttpClient httpClient, CancellationToken token)
		{
			var uriBuilder = new UriBuilder
			{
				Scheme = "https",
				Host = host,
				Path = "api/file/new",
				Query = $"totalLength={fileSize}&fileName={Uri.EscapeDataString(fileName)}"
			};
			if (port != 443)
				uriBuilder.Port = port;

			try
			{
				var response = await httpClient.PostAsync(uriBuilder.Uri, null, token);

				if (response.StatusCode != HttpStatusCode.OK)
				{
					Trace.WriteLine($"{nameof(GetNewFileSlotAsync)}: Response status was '{response.StatusCode}' instead of 'OK' on {uriBuilder.Uri}");
					return null;
				}
				// The slot endpoint may answer OK with non-JSON, for example on an older portal;
				// that surfaces as JsonReaderException below and also leads to the legacy path.
				return JsonConvert.DeserializeObject<FileSlotInformation>(await response.Content.ReadAsStringAsync());
			}
			catch (HttpRequestException e) when (e.InnerException is WebException webException && webException.Status == WebExceptionStatus.NameResolutionFailure)
			{
				// The endpoint is not existing
				Trace.WriteLine($"{nameof(GetNewFileSlotAsync)}: Server not found on {uriBuilder.Uri}: {e}");
				return null;
			}
			catch (JsonReaderException ex)
			{
				// The endpoint exists but not the correct resource
				Trace.WriteLine(
					$"{nameof(GetNewFileSlotAsync)}: Endpoint returns data that is no valid JSON on {uriBuilder.Uri}: {ex}");
				return null;
			}
			catch (Exception ex)
			{
				Trace.WriteLine($"{nameof(GetNewFileSlotAsync)}: An exception occured on {uriBuilder.Uri}: {ex}");
				return null;
			}
		}

		private static async Task<string> GetStatusDescription(HttpWebResponse webResponse)
		{
			UploadResult content = null;
			// The body is parsed only when a positive length is declared; a chunked or unknown
			// length falls back to the status description.
			var hasContent = webResponse.ContentLength > 0;
			if (hasContent)
			{
				content = await UploadResult.FromWebResponseAsync(webResponse);
				hasContent = content != null;
			}

			// A per-file error from the server is preferred over the generic HTTP status text.
			if (hasContent && content.Files.Any() && content.Files[0].Error.IsNotNullOrEmpty())
			{
				return content.Files[0].Error;
			}

			return webResponse.StatusDescription;
		}

		private static async Task<string> GetErrorDescription(HttpWebResponse webResponse)
		{
			string content = null;
			var hasContent = webResponse.ContentLength > 0;
			if (hasContent)
			{
				content = await UploadError.FromWebResponseAsync(webResponse);
				hasContent = content != null;
			}

			if (hasContent && content.IsNotNullOrEmpty())
			{
				return content;
			}

			return webResponse.StatusDescription;
		}
		/// <summary>
		/// The correlation token ties the legacy upload requests together; the cookie container
		/// must be the same one used for the uploads afterwards.
		/// </summary>
		private async Task<string> AcquireCorrelationToken(CookieContainer cookieContainer, int tenantId)
		{
			try
			{
				var webRequest = WebRequest.CreateHttp(GetControllerUrl("CorrelationToken", tenantId));
				webRequest.CookieContainer = cookieContainer;

				using (var response = await webRequest.GetResponseAsync())
				{
					using (var responseStream = response.GetResponseStream())
					{
						using (var streamReader = new StreamReader(responseStream))
						{
							var content = await streamReader.ReadToEndAsync();
							return JsonSerialize.Deserialize<CorrelationToken>(content, false).Token;
						}
					}
				}
			}
			catch (WebException ex) when (ex.Response != null)
			{
				var webResponse = (HttpWebResponse)ex.Response;
				throw new LargeFileUploadFailedException(LargeFileUploadError.InternalServerError, webResponse.StatusDescription, GetFileUploadUrl(tenantId));
			}
		}

		/// <summary>
		/// Gets the controller URL.
		/// </summary>
		/// <param name="action">The name of the target action.</param>
		/// <param name="tenantId">The tenant identifier.</param>
		/// <param name="id">The ID.</param>
		/// <returns></returns>
		/// <exception cref="System.InvalidOperationException">Thrown when the connection to the Web Portal has not been configured</exception>
		protected Uri GetControllerUrl(string action, int tenantId, string id = null)
		{
			// A missing upload URL for the tenant is reported as a configuration error instead of
			// a null reference in UriBuilder.
			if (GetWebPortalUploadUrl(tenantId) == null)
			{
				throw new InvalidOperationException("The connection to the Web Portal has not been configured.");
			}

			var uriBuilder = new UriBuilder(GetWebPortalUploadUrl(tenantId));

			// A trailing slash is ensured so "api/upload/..." is appended below the configured
			// path and does not replace its last segment.
			if (!uriBuilder.Path.EndsWith("/"))
			{
				uriBuilder.Path += "/";
			}

			uriBuilder.Path = uriBuilder.Path + $"api/upload/{action}";

			if (id.IsNotNullOrEmpty())
			{
				uriBuilder.Path = uriBuilder.Path + $"/{id}";
			}

			return uriBuilder.Uri;
		}

		private async Task<Uri> UploadToLegacyWebPortal(Stream input, string filename, int tenantId, EmailAddress sender, bool quarantineFile, bool sendAdministrativeNotification, TimeSpan? autoApprovalThreshold, bool disableContentFiltering, bool isAttachmentPasswordRequired, ApprovalWorkflowMode? approvalWorkflow, Action<long, long> progressNotification, CancellationToken cancellationToken, string affectedDomain)
		{
			UploadResult result;
			try
			{
				var cookieContainer = new CookieContainer();
				var correlationToken = await AcquireCorrelationToken(cookieContainer, tenantId);
				// Each round sends at most 8492800 bytes and passes the token from the last reply
				// into the next request; the link in the final reply is the result.
				var remaining = input.Length;

				do
				{
					result = await UploadFileInternalAsync(correlationToken, tenantId, input, sender, Path.GetFileName(filename.CleanseFilename()),
						quarantineFile, sendAdministrativeNotification, autoApprovalThreshold, approvalWorkflow, "action", "application/octet-stream", progressNotification, cancellationToken,
						(int)Math.Min(8492800L, remaining), disableContentFiltering, isAttachmentPasswordRequired, cookieContainer, affectedDomain);

					// An unreadable or empty reply stops the upload, as there would be no token
					// for the next part.
					if (result?.Files == null)
					{
						throw new LargeFileUploadFailedException(LargeFileUploadError.Unknown, Resources.EnqsigWebPortalUploadServiceBase_UploadFileAsync_UnexpectedResponseErrorMessage, GetFileUploadUrl(tenantId));
					}
					correlationToken = result.Files[0].CorrelationToken;
					// remaining may go negative on the last round, which ends the loop; e.g. 10 MB
					// takes two rounds.
					remaining -= 8492800L;
				} while (remaining > 0);

				return new Uri(result.Files[0].Url);
			}
			catch (WebException ex) when (ex.Response is HttpWebResponse)
			{
				var webResponse = (HttpWebResponse)ex.Response;
				var webPortalUrl = GetFileUploadUrl(tenantId);

				switch (webResponse.StatusCode)
				{
					case HttpStatusCode.NotFound:
						throw new LargeFileUploadFailedException(LargeFileUploadError.ServiceUnavailable,
							string.Format(Resources.WebPortalFileUploadServiceBase_UploadToLegacyWebPortal_ServerNotFoundErrorMessage,
								webPortalUrl), webPortalUrl);
					case HttpStatusCode.Unauthorized:
						throw new LargeFileUploadFailedException(LargeFileUploadError.Unauthorized, webResponse.StatusDescription, webPortalUrl);
					case HttpStatusCode.RequestEntityTooLarge:
						throw new LargeFileUploadFailedException(LargeFileUploadError.FileTooLarge, webResponse.StatusDescription, webPortalUrl);
					case HttpStatusCode.InternalServerError:
						throw new LargeFileUploadFailedException(LargeFileUploadError.InternalServerError, webResponse.StatusDescription, webPortalUrl);
					case HttpStatusCode.ServiceUnavailable:
						{
							var content = await GetStatusDescription(webResponse);
							throw new LargeFileUploadFailedException(LargeFileUploadError.ServiceUnavailable, content, webPortalUrl);
						}
					case HttpStatusCode.Forbidden:
						{
							var content = await GetStatusDescription(webResponse);
							throw new LargeFileUploadFailedException(LargeFileUploadError.Forbidden, content, webPortalUrl);
						}
					default:
						{
							var content = await GetErrorDescription(webResponse);
							throw new LargeFileUploadFailedException(LargeFileUploadError.Unknown, content, webPortalUrl);
						}
				}
			}
			catch (Exception ex)
			{
				throw new LargeFileUploadFailedException(LargeFileUploadError.Unknown, ex.Message, GetFileUploadUrl(tenantId), ex);
			}
		}

		private async Task<UploadResult> UploadFileInternalAsync(string correlationToken, int tenantId, Stream inputStream, EmailAddress sender, string fileName, bool quarantineFile, bool sendAdministrativeNotification, TimeSpan? autoApprovalThreshold, ApprovalWorkflowMode? approvalWorkflow, string paramName, string contentType, Action<long, long> progressCallback, CancellationToken cancellationToken, int bytesToUpload, bool disableContentFiltering, bool isAttachmentPasswordRequired, CookieContainer cookieContainer, string affectedDomain)
		{
			if (string.IsNullOrEmpty(correlationToken))
			{
				throw new ArgumentNullException(nameof(correlationToken));
			}
			if (inputStream == null)
			{
				throw new ArgumentNullException(nameof(inputStream));
			}
			if (sender == null)
			{
				throw new ArgumentNullException(nameof(sender));
			}
			if (string.IsNullOrEmpty(contentType))
			{
				throw new ArgumentNullException(nameof(contentType));
			}
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException(nameof(fileName));
			}
			if (string.IsNullOrEmpty(paramName))
			{
				throw new ArgumentNullException(nameof(paramName));
			}
			// Seeking is required because Position and Length go into the Content-Range header.
			if (!inputStream.CanSeek)
			{
				throw new ArgumentException("The input stream must be seekable.", nameof(inputStream));
			}

			if (progressCallback == null)
			{
				// A no-op callback lets the copy loop report progress without null checks.
				progressCallback = (current, total) => { };
			}

			cancellationToken.ThrowIfCancellationRequested();

			// Implements http://www.ietf.org/rfc/rfc1867.txt to properly upload a file as HTML form data.

			var boundary = $"---------------------------{DateTime.Now.Ticks:x}";

			var webRequest =
				(HttpWebRequest)WebRequest.Create(GetFileUploadUrl(tenantId));
			webRequest.ContentType = "multipart/form-data; boundary=" + boundary;
			webRequest.Method = "POST";
			webRequest.KeepAlive = true;
			webRequest.Credentials = CredentialCache.DefaultCredentials;
			// Buffering is turned off and chunked transfer used so large parts are streamed and
			// not held in memory.
			webRequest.AllowWriteStreamBuffering = false;
			webRequest.SendChunked = true;

			webRequest.Headers.Add("Accept-Language", CultureInfo.CurrentUICulture.IetfLanguageTag);
			webRequest.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
			webRequest.Headers.Add("SharedSecret", SharedSecret);
			webRequest.Headers.Add("Sender", sender.Address);
			webRequest.Headers.Add("CorrelationToken", correlationToken);
			webRequest.CookieContainer = cookieContainer;

			if (isAttachmentPasswordRequired)
				webRequest.Headers.Add("IsAttachmentPasswordRequired", "true");

			if (disableContentFiltering)
				webRequest.Headers.Add("DisableContentFiltering", "true");

			// Stream.Position was checked when checking CanSeek further above
#pragma warning disable S2583 // Conditionally executed code should be reachable

			// ReSharper disable PossibleNullReferenceException
			long upper = Math.Max(0, inputStream.Position + bytesToUpload - 1);
			// ReSharper restore PossibleNullReferenceException
			webRequest.Headers[HttpRequestHeader.ContentRange] = $"bytes {inputStream.Position}-{upper}/{inputStream.Length}";
#pragma warning restore S2583 // Conditionally executed code should be reachable
			using (var requestStream = await webRequest.GetRequestStreamAsync())
			{
				cancellationToken.ThrowIfCancellationRequested();

				var requestWriter = new StreamWriter(requestStream);

				await requestWriter.WriteLineAsync("--" + boundary);
				// WriteLine plus the embedded CRLF leaves the blank line that ends the part
				// headers before the value.
				await requestWriter.WriteLineAsync("Content-Disposition: form-data; name=CorrelationToken\r\n");
				await requestWriter.WriteLineAsync(correlationToken);
				await requestWriter.WriteLineAsync("--" + boundary);

				await requestWriter.WriteLineAsync("Content-Disposition: form-data; name=QuarantineFile\r\n");
				await requestWriter.WriteLineAsync($"{quarantineFile}");
				await requestWriter.WriteLineAsync("--" + boundary);

				await requestWriter.WriteLineAsync("Content-Disposition: form-data; name=SendAdministrativeNotification\r\n");
				await requestWriter.WriteLineAsync($"{sendAdministrativeNotification}");

				if (affectedDomain.IsNotNullOrEmpty())
				{
					await requestWriter.WriteLineAsync("--" + boundary);
					await requestWriter.WriteLineAsync("Content-Disposition: form-data; name=AffectedDomain\r\n");
					await requestWriter.WriteLineAsync($"{affectedDomain}");
				}

				if (autoApprovalThreshold != null)
				{
					await requestWriter.WriteLineAsync("--" + boundary);
					await requestWriter.WriteLineAsync("Content-Disposition: form-data; name=AutoApproveAfter\r\n");
					await requestWriter.WriteLineAsync($"{autoApprovalThreshold.Value}");
				}

				if (approvalWorkflow != null)
				{
					await requestWriter.WriteLineAsync("--" + boundary);
					await requestWriter.WriteLineAsync("Content-Disposition: form-data; name=ApprovalWorkflow\r\n");
					await requestWriter.WriteLineAsync(approvalWorkflow.Value.ToString());
				}

				await requestWriter.WriteLineAsync("--" + boundary);
				await requestWriter.WriteAsync(
					"Content-Disposition: form-data; name=\"" + paramName + "\"; filename=\"" +
					fileName + "\"\r\nContent-Type: " + contentType + ";\r\n\r\n");

				// The text is flushed before raw bytes go to the same request stream, otherwise
				// the header text could appear after the file data.
				await requestWriter.FlushAsync();

				cancellationToken.ThrowIfCancellationRequested();

				var buffer = Brarebex.IO.MemoryPool.Get(81920);
				var remainingBytes = bytesToUpload;

				while (true)
				{
					var desired = Math.Min(buffer.Length, remainingBytes);
					if (desired == 0)
						break;

					var bytesRead = await inputStream.ReadAsync(buffer, 0, desired, cancellationToken);

					// A stream that ends early stops the copy, so fewer bytes than the declared
					// range may be sent.
					if (bytesRead == 0)
						break;

					await requestStream.WriteAsync(buffer, 0, bytesRead, cancellationToken);
					remainingBytes -= bytesRead;
					progressCallback(inputStream.Position, inputStream.Length);
				}

				Brarebex.IO.MemoryPool.Return(buffer);

				// The leading CRLF separates the file bytes from the closing boundary, which ends
				// the form.
				await requestWriter.WriteLineAsync("\r\n--" + boundary + "--");
				await requestWriter.FlushAsync();
			}

			using (var webResponse = await webRequest.GetResponseAsync())
			{
				cancellationToken.ThrowIfCancellationRequested();

				return await UploadResult.FromWebResponseAsync(webResponse);
			}
		}

		private Uri GetFileUploadUrl(int tenantId)
		{
			return GetControllerUrl("file", tenantId);
		}
	}
}
