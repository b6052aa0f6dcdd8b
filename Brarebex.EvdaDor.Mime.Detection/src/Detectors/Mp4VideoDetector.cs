using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for MP4 video.
    /// </summary>
    internal class Mp4VideoDetector : Detector
    {
        /// <summary>
        /// Each entry is the box type plus a brand, and it is matched at offset 4, after the
        /// box-size field. An audio-only brand is left to Mp4AudioDetector, so the two detectors do
        /// not claim the same file.
        /// </summary>
        private static readonly byte[][] Mp4VideoMagicBytes =
        {
            // https://en.wikipedia.org/wiki/MPEG-4_Part_14
            new byte[] {0x66, 0x74, 0x79, 0x70, 0x4D, 0x53, 0x4E, 0x56}, // ftypMSNV
            new byte[] {0x66, 0x74, 0x79, 0x70, 0x69, 0x73, 0x6F, 0x6D}, // ftypisom
            new byte[] {0x66, 0x74, 0x79, 0x70, 0x6D, 0x70, 0x34, 0x32}, // ftypmp42
            new byte[] {0x66, 0x74, 0x79, 0x70, 0x4D, 0x34, 0x56, 0x20}  // ftypM4V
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
            DetectorResult result = null;

            // Detection applies only to a declared application/octet-stream, and the result is
            // video/mp4 as soon as any one brand matches at offset 4.
            if (MimeTypes.IsMimeType("application/octet-stream", mimeType) && Mp4VideoMagicBytes.Any(x => MagicBytesAre(x, buffer, 4)))
            {
                // Any of the listed brands, including ftypisom, is reported as video.
                result = new DetectorResult("video/mp4");
            }

            return Task.FromResult(result);
        }
    }
}
