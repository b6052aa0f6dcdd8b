using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Brarebex.EvdaDor.Mime.Detection.External;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for 7z archives.
    /// </summary>
    internal class SevenZipDetector : Detector
    {
        /// <summary>
        /// This is the six-byte 7z signature, matched at offset 0.
        /// </summary>
        private static readonly byte[] SevenZipMagicBytes = { 0x37, 0x7A, 0xBC, 0xAF, 0x27, 0x1C };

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
            // The content is reported as a 7z archive only when it was declared as
            // application/octet-stream and begins with the signature.
            return Task.FromResult(
                MimeTypes.IsMimeType("application/octet-stream", mimeType) && MagicBytesAre(SevenZipMagicBytes, buffer, 0)
                    ? new DetectorResult("application/x-7z-compressed")
                    : null);
        }
    }
}
