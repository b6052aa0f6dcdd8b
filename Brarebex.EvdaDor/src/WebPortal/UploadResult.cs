using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// Result object for the asynchronous file upload.
    /// </summary>
    [DataContract]
    public class UploadResult
    {
        /// <summary>
        /// Gets or sets the uploaded files.
        /// </summary>
        /// <value>The uploaded files.</value>
        [DataMember(Name = "files")]
        public UploadedFile[] Files { get; set; }

        /// <summary>
        /// Gets or sets the error if no upload was possible.
        /// </summary>
        /// <value>The error.</value>
        [DataMember(Name = "error")]
        public string Error { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadResult"/> class.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="error">The error.</param>
        /// <param name="correlationToken">The correlation token.</param>
        public UploadResult(string url = null, string error = null, string correlationToken = null)
        {
            // Files always holds exactly one entry, even when url is null, so clients reading the
            // "files" array always find an item.
            Files = new[] { new UploadedFile { Url = url, Error = error, CorrelationToken = correlationToken } };
            // The same error is copied to the top level and to the file entry, so both places in
            // the JSON carry it.
            Error = error;
        }

        /// <summary>Initializes a new instance of the <see cref="UploadResult"/> class.</summary>
        public UploadResult()
        {
        }

        /// <summary>
        /// Extracts a <see cref="UploadResult"/> from the given Web response.
        /// </summary>
        /// <param name="webResponse">The web response.</param>
        /// <returns>The <see cref="UploadResult"/> object.</returns>
        public static async Task<UploadResult> FromWebResponseAsync(System.Net.WebResponse webResponse)
        {
            using (Stream stream = webResponse.GetResponseStream())
            {
                // The body is read fully into a string first and then re-encoded as UTF-8 bytes
                // for the serializer.
                string data = await new StreamReader(stream).ReadToEndAsync();
                // DataContractJsonSerializer binds by the DataMember names "files" and "error",
                // not by the C# property names.
                DataContractJsonSerializer serializer =
                    new DataContractJsonSerializer(typeof(UploadResult));
                MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(data));
                // Malformed or non-JSON content makes ReadObject throw; nothing here catches it,
                // so the exception reaches the caller.
                return (UploadResult)serializer.ReadObject(ms);
            }
        }
    }
}
