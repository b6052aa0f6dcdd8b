using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for SWF.
    /// </summary>
    internal class SwfDetector : Detector
    {
        /// <summary>
        /// These are the three SWF header variants. They differ only in the first byte, and each is
        /// matched at offset 0.
        /// </summary>
        private static readonly byte[][] SwfMagicBytes =
        {
            new byte[] {0x43, 0x57, 0x53}, // CWS
            new byte[] {0x46, 0x57, 0x53}, // FWS
            new byte[] {0x5A, 0x57, 0x53}  // ZWS
        };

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
            // The content is reported as Flash only when it was declared as
            // application/octet-stream and begins with one of the headers.
            return Task.FromResult(
                MimeTypes.IsMimeType("application/octet-stream", mimeType) && SwfMagicBytes.Any(x => MagicBytesAre(x, buffer, 0))
                    ? new DetectorResult("application/x-shockwave-flash")
                    : null);
        }
    }
}
