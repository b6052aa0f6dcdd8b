using System;
using System.Text;
using System.Web;

namespace Brarebex.EvdaDor.Mime.Urls
{
    /// <summary>
    /// Represent an url or an url-like ressource
    /// </summary>
    public readonly struct Url : IEquatable<Url>
    {
        /// <summary>
        /// Scheme name of the url
        /// </summary>
        public string Scheme { get; }

        /// <summary>
        /// Username for this url
        /// </summary>
        public string Username { get; }

        /// <summary>
        /// Password for this url
        /// </summary>
        public string Password { get; }

        /// <summary>
        /// Host name of this url
        /// </summary>
        public string Host { get; }

        /// <summary>
        /// Port used by this url
        /// </summary>
        public int Port { get; }

        /// <summary>
        /// Path to the target in this url
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Query strings passed to the url
        /// </summary>
        public string Query { get; }

        /// <summary>
        /// Fragment of the original text
        /// </summary>
        public string Fragment { get; }

        /// <summary>
        /// Initial text for the url
        /// </summary>
        public string OriginalUrl { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="Url"/> struct
        /// </summary>
        /// <param name="scheme">Scheme name</param>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        /// <param name="host">Host name</param>
        /// <param name="port">Port</param>
        /// <param name="path">Path</param>
        /// <param name="query">Query</param>
        /// <param name="fragment">Fragment</param>
        /// <param name="originalUrl">Original url</param>
        public Url(string scheme, string username, string password, string host, int port, string path, string query, string fragment, string originalUrl)
        {
            Scheme = scheme;
            Username = username;
            Password = password;
            Host = host;
            Port = port;
            Path = path;
            Query = query;
            Fragment = fragment;
            OriginalUrl = originalUrl;
        }

        /// <summary>
        /// Tries to convert this url to a <see cref="Uri"/>
        /// </summary>
        /// <param name="htmlDecode">If htmlDecode is true, the url is decoded from a potential html encoding</param>
        /// <param name="uri">Parsed url</param>
        /// <returns>True on success, false otherwise</returns>
        public bool TryConvertToUri(bool htmlDecode, out Uri uri)
        {
            if (!string.IsNullOrWhiteSpace(OriginalUrl))
            {
                // The original text is accepted only if it parses as absolute and yields a host.
                // Otherwise the address is rebuilt from its parts below.
                if (Uri.TryCreate(htmlDecode ? HttpUtility.HtmlDecode(OriginalUrl) : OriginalUrl, UriKind.Absolute, out Uri parsedUri))
                {
                    if (!string.IsNullOrWhiteSpace(parsedUri.Host))
                    {
                        uri = parsedUri;
                        return true;
                    }
                }
            }

            StringBuilder builder = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(Scheme))
            {
                builder.Append(Scheme);
                if (!Scheme.EndsWith("://", StringComparison.Ordinal))
                {
                    builder.Append("://");
                }
            }
            else
            {
                // A missing scheme defaults to http so the rebuilt text can still parse as
                // absolute.
                builder.Append("http://");
            }
            // A password is written only together with a username. A password alone is dropped.
            if (!string.IsNullOrWhiteSpace(Username) && !string.IsNullOrWhiteSpace(Password))
            {
                builder.AppendFormat("{0}:{1}@", Username, Password);
            }
            else if (!string.IsNullOrWhiteSpace(Username))
            {
                builder.AppendFormat("{0}@", Username);
            }
            builder.Append(Host);
            // Zero or negative ports are left out. For example, a Uri with no known default port
            // reports -1.
            if (Port > 0)
            {
                builder.AppendFormat(":{0}", Port);
            }
            if (!string.IsNullOrWhiteSpace(Path))
            {
                // A path without a leading slash gets one, so "a/b" becomes "/a/b" after the host.
                if (!Path.StartsWith("/", StringComparison.Ordinal))
                {
                    builder.Append("/");
                }
                builder.Append(Path);
            }
            if (!string.IsNullOrWhiteSpace(Query))
            {
                if (!Query.StartsWith("?", StringComparison.Ordinal))
                {
                    builder.Append("?");
                }
                builder.Append(Query);
            }
            if (!string.IsNullOrWhiteSpace(Fragment))
            {
                if (!Fragment.StartsWith("#", StringComparison.Ordinal))
                {
                    builder.Append("#");
                }
                builder.Append(Fragment);
            }

            // Decoding runs on the assembled text, so entities in any part are decoded. On
            // failure, uri is null.
            if (Uri.TryCreate(htmlDecode ? HttpUtility.HtmlDecode(builder.ToString()) : builder.ToString(), UriKind.Absolute, out Uri finalUri))
            {
                uri = finalUri;
                return true;
            }
            uri = null;
            return false;
        }

        /// <inheritdoc/>
        public bool Equals(Url other) => OriginalUrl == other.OriginalUrl;

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (obj is Url other)
            {
                return Equals(other);
            }
            return false;
        }

        /// <inheritdoc/>
        public override int GetHashCode() => OriginalUrl?.GetHashCode() ?? 0;

        /// <summary>
        /// Try to parse an url. The detection is based on <see cref="Uri"/> parsing.
        /// </summary>
        /// <param name="url">Text to check</param>
        /// <param name="parsedUrl">Parsed url</param>
        /// <returns>Returns true if the text is representing an url</returns>
        public static bool TryParse(string url, out Url parsedUrl)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                string username = null;
                string password = null;

                string userInfo = uri.UserInfo;
                if (!string.IsNullOrEmpty(userInfo))
                {
                    // The split is capped at two pieces, so the password keeps any further colons.
                    // For example, "u:p:q" gives username "u" and password "p:q".
                    string[] userInfoSegments = userInfo.Split(new[] { ':' }, 2);
                    if (userInfoSegments.Length > 0)
                    {
                        username = userInfoSegments[0];
                        if (userInfoSegments.Length > 1)
                        {
                            password = userInfoSegments[1];
                        }
                    }
                }

                string path = null;
                string query = null;

                string pathAndQuery = uri.PathAndQuery;
                if (!string.IsNullOrEmpty(pathAndQuery))
                {
                    // The text is split at the first '?' only. The query keeps its leading "?", so
                    // the rebuild adds no second one.
                    string[] pathQuerySegments = pathAndQuery.Split(new[] { '?' }, 2);
                    if (pathQuerySegments.Length > 0)
                    {
                        path = pathQuerySegments[0];
                        // A bare root path is stored as null, so the rebuild omits it.
                        if (path == "/")
                        {
                            path = null;
                        }
                        if (pathQuerySegments.Length > 1)
                        {
                            query = "?" + pathQuerySegments[1];
                        }
                    }
                }

                // The untouched input text is stored rather than the normalised Uri text, because
                // equality depends on it.
                parsedUrl = new Url(uri.Scheme, username, password, uri.Host, uri.Port, path, query, uri.Fragment, url);
                return true;
            }
            // On failure every string is null and Port is 0.
            parsedUrl = default;
            return false;
        }
    }
}
