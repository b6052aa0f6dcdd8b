/*
 * Resolves short link keys to target URIs by asking a link service and reading the Location header
 * of its response, builds URIs from templates with language, version and licence placeholders, and
 * opens URIs in the default browser. One shared HttpClient with auto-redirect turned off serves
 * both lookups, so the redirect response itself is returned rather than followed. The licence
 * value comes from GetManualToDownload in both the service query and the templates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;

namespace Brarebex.EvdaDor.UI
{
    public static class UriExtension
    {
        /// <summary>
        /// Static and shared across all calls; only TLS 1.2 and 1.3 are allowed.
        /// </summary>
        private static readonly HttpClient _HttpClient = new HttpClient(new HttpClientHandler
        {
            AllowAutoRedirect = false,
            SslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13
        });

        public static async Task<Uri> GetLinkFromService(
            string key,
            CultureInfo culture,
            Version version,
            bool isAntiSpamAvailable = false,
            bool isCryptographyAvailable = false,
            IList<KeyValuePair<string, string>> queryParameters = null)
        {
            // A caller-supplied list is appended to, so it gains one more licence entry on each
            // call.
            if (queryParameters == null)
            {
                queryParameters = new List<KeyValuePair<string, string>>();
            }

            HttpRequestMessage request = new HttpRequestMessage();

            if (version != null)
            {
                // Example: version 14.0 sends "EvdaDorCommandCenter/14", and 14.2 sends
                // "EvdaDorCommandCenter/14.2".
                request.Headers.UserAgent.Add(
                    new ProductInfoHeaderValue("EvdaDorCommandCenter", GetVersionText(version)));
            }

            if (culture != null)
            {
                request.Headers.AcceptLanguage.Add(
                    new StringWithQualityHeaderValue(culture.IetfLanguageTag));
            }

            queryParameters.Add(
                new KeyValuePair<string, string>(
                    "licence",
                    GetManualToDownload(isAntiSpamAvailable, isCryptographyAvailable)));
            // Example: key abc with one parameter a=1 plus the licence entry gives
            // abc?a=1&licence=Suite when both flags are false.
            string query = BuildQuery(queryParameters);
            string uri = $"https://links.example/link/{key}{query}";

            try
            {
                request.RequestUri = new Uri(uri);
                HttpResponseMessage response = await _HttpClient.SendAsync(request);

                // Location is null when the response has no such header; the status code is not
                // examined.
                return response.Headers.Location;
            }
            catch (Exception ex)
            {
                // Any failure, including a malformed URI built above, is wrapped with the URI
                // text.
                throw new InvalidOperationException($"Failed to resolve the link {uri}. Error: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Same redirect lookup as a plain GET, with no headers or query string.
        /// </summary>
        public static async Task<Uri> GetLinkFromAwsAsync(string key)
        {
            string uri = $"https://links-global.example/link/{key}";

            try
            {
                HttpResponseMessage response = await _HttpClient.GetAsync(new Uri(uri));

                return response.Headers.Location;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Failed to resolve the link {uri}. Error: {ex.Message}", ex);
            }
        }

        private static string BuildQuery(IList<KeyValuePair<string, string>> queryParameters)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < queryParameters.Count; i++)
            {
                KeyValuePair<string, string> parameter = queryParameters[i];

                // The first pair is prefixed with ? and the rest with &; keys and values are
                // inserted exactly as given.
                sb.AppendFormat("{0}{1}={2}", i == 0 ? "?" : "&", parameter.Key, parameter.Value);
            }

            return sb.ToString();
        }

        private static string GetVersionText(Version version)
        {
            if (version.Minor == 0)
            {
                return $"{version.Major}";
            }

            return $"{version.Major}.{version.Minor}";
        }

        private static string GetManualToDownload(
            bool isAntiSpamAvailable,
            bool isCryptographyAvailable)
        {
            // Both false or both true give Suite; only cryptography available gives Encryption;
            // only anti-spam available gives Protection.
            if (!isAntiSpamAvailable && !isCryptographyAvailable)
            {
                return "Suite";
            }

            if (!isAntiSpamAvailable)
            {
                return "Encryption";
            }

            if (!isCryptographyAvailable)
            {
                return "Protection";
            }

            return "Suite";
        }

        public static Uri GetUriFromTemplate(
            this Uri template,
            Version version,
            CultureInfo culture,
            bool isAntiSpamAvailable = false,
            bool isCryptographyAvailable = false)
        {
            // Example: a template ending /{language}/{version}/{licence} with culture de-AT,
            // version 14.2 and both flags false becomes /de-de/14/Suite; placeholders match
            // case-insensitively.
            string uriText = GetUriTextFromTemplate(template, version, culture).Replace(
                "{licence}",
                GetManualToDownload(isAntiSpamAvailable, isCryptographyAvailable),
                StringComparison.OrdinalIgnoreCase);
            if (uriText == null)
            {
                throw new InvalidOperationException("Uri text is null after 'replace' operation.");
            }
            return new Uri(uriText);
        }

        private static string GetUriTextFromTemplate(
            this Uri template,
            Version version,
            CultureInfo culture)
        {
            if (template == null)
            {
                throw new ArgumentNullException(nameof(template));
            }

            // Any tag starting with de maps to de-de and every other tag to en-gb; culture and
            // version must be non-null here.
            string lang = culture.IetfLanguageTag.StartsWith("de", StringComparison.OrdinalIgnoreCase) ? "de-de" : "en-gb";

            return template.ToString()
                .Replace("{language}", lang, StringComparison.OrdinalIgnoreCase)
                .Replace("{version}", version.Major.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public static void StartInBrowser(this Uri uri)
        {
            // Relative URIs are ignored without error.
            if (!uri.IsAbsoluteUri)
            {
                return;
            }

            // UseShellExecute hands the address to the shell, which opens it with the registered
            // handler.
            ProcessStartInfo psi = new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true };

            Process.Start(psi);
        }
    }
}
