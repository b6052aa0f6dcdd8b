using System.IO;
using System.Net;
using System.Threading.Tasks;
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// In case of an error this object is send to the client.
    /// </summary>
    public class UploadError
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string Error { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadError"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        [Newtonsoft.Json.JsonConstructorAttribute]
        public UploadError(string error)
        {
            Error = error;
        }

        /// <summary>
        /// Tries to extract the upload error from a web response.
        /// If not possible, return the content of the response as error string.
        /// </summary>
        /// <param name="webResponse">The web response.</param>
        /// <returns>
        /// The extracted web response.
        /// </returns>
        public static async Task<string> FromWebResponseAsync(HttpWebResponse webResponse)
        {
            // The response stream is disposed here, but the StreamReader wrapping it is never
            // disposed itself.
            using (Stream stream = webResponse.GetResponseStream())
            {
                string value = await new StreamReader(stream).ReadToEndAsync();
                // An empty body yields null rather than an empty string, so callers can tell "no
                // message" apart from a message.
                if (value.IsNullOrEmpty())
                {
                    return null;
                }

                UploadError error;

                // Any body that is not a JSON UploadError, such as an HTML error page, falls
                // through to the raw text below.
                try
                {
                    error = JsonSerialize.Deserialize<UploadError>(value, false);
                }
                catch
                {
                    error = null;
                }

                // A parsed object with a null or empty Error also falls back to the raw body, so a
                // non-empty body always gives a non-null result.
                return error?.Error.NullForEmpty() ?? value;
            }
        }
    }
}
