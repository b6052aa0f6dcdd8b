using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for MP3 audio.
    /// </summary>
    internal class Mp3AudioDetector : Detector
    {
        /// <summary>
        /// Each pattern is tested against the start of the buffer. The first six are two-byte
        /// frame-sync patterns with no container header, so arbitrary binary data can match them;
        /// the last one is the three-byte ID3 tag header.
        /// </summary>
        private static readonly byte[][] Mp3AudioMagicBytes =
        {
            // (ID3: Probably the worst magic byte sequence of all time)
            new byte[] {0xFF, 0xF2},
            new byte[] {0xFF, 0xF3},
            new byte[] {0xFF, 0xFA},
            new byte[] {0xFF, 0xFB},
            new byte[] {0xFF, 0xE2},
            new byte[] {0xFF, 0xE3},
            new byte[] {0x49, 0x44, 0x33}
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

            // Only content declared as application/octet-stream is reclassified, so a file that
            // already has a specific declared type is never overridden here. Any() stops at the
            // first pattern that matches.
            if (MimeTypes.IsMimeType("application/octet-stream", mimeType) && Mp3AudioMagicBytes.Any(x => MagicBytesAre(x, buffer, 0)))
            {
                // A new result is created on each match instead of sharing one static instance.
                result = new DetectorResult("audio/mpeg");
            }

            return Task.FromResult(result);
        }
    }
}
