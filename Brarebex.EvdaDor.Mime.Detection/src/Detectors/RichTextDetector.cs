using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for rich text.
    /// </summary>
    internal class RichTextDetector : Detector
    {
        /// <summary>
        /// This is the RTF opening "{\rt", matched at offset 0.
        /// </summary>
        private static readonly byte[] MagicBytes = { 0x7B, 0x5C, 0x72, 0x74 }; // "{\rt"

        /// <summary>
        /// Asynchronously detects the actual MIME type of a stream based on its content (magic bytes).
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="buffer">
        /// The first bytes of the stream. Must not be <see langword="null"/>.
        /// </param>
        /// <param name="stream">
        /// The stream to detect the MIME type for. Must not be <see langword="null"/>. Must be seekable.
        /// </param>
        /// <param name="mimeType">The declared MIME type of the stream.</param>
        /// <param name="encoding">
        /// The declared encoding of the stream.
        /// May be <see langword="null"/> if the declared MIME type does not specify binary content.
        /// </param>
        /// <param name="features">A set of MIME detection flags.</param>
        /// <param name="cancellationToken">A token to cancel the detection.</param>
        /// <returns>
        /// A task representing the asynchronous detection operation. The task result contains the actual MIME type
        /// of the specified stream or <see langword="null"/> if a conclusive result could not be detected.
        /// </returns>
        public override Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, System.Text.Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
        {
            DetectorResult result = null;

            // This detector is the reverse of the others: it refines a part declared as
            // text/plain, not one declared as application/octet-stream.
            if (MimeTypes.IsMimeType("text/plain", mimeType) && MagicBytesAre(MagicBytes, buffer, 0))
            {
                result = new DetectorResult("text/richtext");
            }

            return Task.FromResult(result);
        }
    }
}
