using System;
using System.Security.Cryptography;
using System.Text;

using InfiniTec.Diagnostics;

using Brarebex.EvdaDor.Punycode;
using Brarebex.EvdaDor.ServiceConfiguration;
using Brarebex.EvdaDor.WebPortal;

namespace Brarebex.EvdaDor.UrlDetector
{
	/// <summary>
	/// Provides extensions for the <see cref="System.Uri"/> class.
	/// </summary>
	public static class UrlExtensions
	{
		/// <summary>
		/// Converts the <paramref name="uri"/> into a SHA256 hash.
		/// </summary>
		/// <param name="uri">The <see cref="System.Uri"/> to convert.</param>
		/// <returns>The SHA256 hash that represents this <see cref="System.Uri"/> instance.</returns>
		public static byte[] GetSha256Hash(this Uri uri)
		{
			// A null uri yields a null hash rather than throwing, so callers must handle a null
			// result.
			if (uri == null)
			{
				return null;
			}
			// The host is converted to its ASCII form and the fragment dropped, so a Unicode host
			// and its ASCII form, or two links differing only after '#', hash the same.
			UriBuilder urlToHash = new UriBuilder(uri)
			{
				Host = uri.Host.ToAscii(),
				Fragment = string.Empty
			};
			using (SHA256 hash = SHA256.Create())
			{
				// ASCII encoding is used on the rebuilt AbsoluteUri.
				return hash.ComputeHash(Encoding.ASCII.GetBytes(urlToHash.Uri.AbsoluteUri));
			}
		}

		/// <summary>
		/// Extracts the file extension from <paramref name="url"/>.
		/// </summary>
		/// <param name="url">The url where the file extension shall be extracted.</param>
		/// <param name="maxExtensionLength">The maximum length of the file extension.</param>
		/// <returns>If present the file extension; othwerwise null. The value includes the leading dot.</returns>
		public static string GetFileExtension(this Uri url, int maxExtensionLength)
		{
			// A null url is treated like an empty path and gives null.
			string relativePath = url?.AbsolutePath;

			// The root path "/" has no file name and therefore no extension.
			if (string.IsNullOrEmpty(relativePath) ||
				relativePath.Equals("/", StringComparison.Ordinal))
			{
				return null;
			}

			int extensionLength = 0;
			// Walks backwards from the end of the path until a dot, a slash, the start of the path
			// or maxExtensionLength characters is reached. For "/a/file.pdf" with a limit of 5 it
			// stops after 3 characters at the dot.
			while (extensionLength < maxExtensionLength &&
				extensionLength < relativePath.Length &&
				relativePath[relativePath.Length - extensionLength - 1] != '.' &&
				relativePath[relativePath.Length - extensionLength - 1] != '/')
			{
				extensionLength++;
			}

			// An extension is only returned when a dot ends the walk within the limit and is not
			// the first character of the path; a trailing dot, a slash before any dot, or a longer
			// suffix all give null.
			if (extensionLength > 0 &&
				extensionLength <= maxExtensionLength &&
				extensionLength < relativePath.Length &&
				relativePath[relativePath.Length - extensionLength - 1] == '.')
			{
				// The returned value holds only the characters after the dot, so "/a/file.pdf"
				// yields "pdf".
				return relativePath.Substring(relativePath.Length - extensionLength, extensionLength);
			}

			return null;
		}

		/// <summary>
		/// Determines whether the specified <paramref name="domain"/> is an internal domain. If the domain
		/// is owned by the partner or a web portal domain it is treated as an internal domain.
		/// </summary>
		/// <param name="domain">The domain to check.</param>
		/// <param name="tenantId">The tenant the partner belogs to.</param>
		/// <param name="ownedDomainsService">The owned corporate domains service.</param>
		/// <param name="webPortalConfigurationService">the web portal domain service.</param>
		/// <param name="trace">The logger to use.</param>
		/// <returns>
		///		<c>true</c> if the specified <paramref name="domain"/> is an internal domain; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsInternalDomain(this string domain, int tenantId, IOwnedDomainsService ownedDomainsService, IBasicWebPortalConfigurationService webPortalConfigurationService, Trace trace)
		{
			// Web portal domains are checked before owned domains, so a domain in both is reported
			// as a web portal domain.
			if (webPortalConfigurationService.IsWebPortalDomain(domain, tenantId))
			{
				trace?.Verbose("Host '{0}' is a Web Portal domain and is an internal domain on tenant {1}.", domain, tenantId);
				return true;
			}

			if (ownedDomainsService.Contains(tenantId, domain))
			{
				trace?.Verbose(
					"Host '{0}' is a corporate domain and is an internal domain on tenant {1}.",
					domain,
					tenantId);
				return true;
			}

			trace?.Verbose(
				"Host '{0}' an external domain on tenant {1}.",
				domain,
				tenantId);
			return false;
		}

		/// <summary>
		/// Gets the key that can be used for CORS tracking
		/// </summary>
		/// <param name="url">Url that shall be stored.</param>
		/// <returns>CORS key</returns>
		public static string GetCorsKey(this Uri url)
		{
			// The absolute URI is used so that equal URLs produce equal keys.
			string result = url.AbsoluteUri;
			if (result.EndsWith("/", StringComparison.Ordinal))
			{
				result = result.Substring(0, result.Length - 1);
			}

			return result;
		}
	}
}
